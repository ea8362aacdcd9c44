using Host;
using StandIn;
using Xunit;

public class StartTests
{
	[Fact]
	public void LaunchFillsTheLoadingBarAndOpensTheStartPage()
	{
		using (HostSession s = Game.Boot())
		{
			Assert.Equal("LoadScene", Player.ActiveScene);
			UISlider bar = HostSession.Active<LoadSceneScript>().GetComponent<UISlider>();
			s.Run("wait 0.5");
			float part = bar.value;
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
