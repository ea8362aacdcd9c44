/*
 * Boots the game to check the loading scene and the start page. The boot runs on a worker task, so
 * a loading scene that never yields frames fails after 30 s instead of hanging the run. The bar
 * must sit strictly inside 0.01 to 0.99 after half a second and rise over the next half second.
 * The start page then opens, Start leads home, and Escape on the start page quits.
 */
using System.Threading.Tasks;
using Host;
using StandIn;
using Xunit;

public class StartTests
{
	[Fact]
	public void LaunchFillsTheLoadingBarAndOpensTheStartPage()
	{
		// The load starts at progress 0, the value the bar shows: the loading must still give up its frames.
		Task<HostSession> boot = Task.Run(() => Game.Boot());
		Assert.True(boot.Wait(30000), "the loading scene froze");
		using (HostSession s = boot.Result)
		{
			Assert.Equal("LoadScene", Player.ActiveScene);
			UISlider bar = HostSession.Active<LoadSceneScript>().GetComponent<UISlider>();
			s.Run("wait 0.5");
			float part = bar.value;
			// A bar stuck at either end would mean it never moved or the load finished at once.
			Assert.InRange(part, 0.01f, 0.99f);
			s.Run("wait 0.5");
			Assert.True(bar.value > part);
			Assert.Equal("LoadScene", Player.ActiveScene);
			s.Run("wait 2");
			Assert.Contains("scene: StartPage", s.Run("show"));
			Assert.NotNull(HostSession.Active<StartPage>());
		}
	}

	[Fact]
	public void StartButtonOpensHomeAndEscapeOnTheStartPageQuits()
	{
		using (HostSession s = Game.Home())
		{
			string show = s.Run("show");
			Assert.Contains("scene: LevelScene", show);
			Assert.Contains("MainPanel", show);
		}
		using (HostSession s = Game.Boot())
		{
			s.Run("wait 3");
			Assert.Contains("the game quit", s.Run("key Escape"));
		}
	}
}
