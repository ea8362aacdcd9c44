using System;
using System.IO;
using Host;
using StandIn;
using Xunit;

public class StartTests
{
	internal static string TempFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	[Fact]
	public void LaunchFillsTheLoadingBarAndOpensTheStartPage()
	{
		using (HostSession s = new HostSession(TempFolder(), 1))
		{
			s.Boot();
			Assert.Equal("LoadScene", Player.ActiveScene);
			s.Run("wait 3");
			Assert.Contains("scene: StartPage", s.Run("show"));
			Assert.NotNull(HostSession.Active<StartPage>());
		}
	}

	[Fact]
	public void StartButtonOpensHomeAndEscapeOnTheStartPageQuits()
	{
		using (HostSession s = new HostSession(TempFolder(), 1))
		{
			s.Boot();
			s.Run("wait 3");
			s.Run("call StartPage.startButtonClick");
			Assert.Equal("LevelScene", Player.ActiveScene);
		}
		using (HostSession s = new HostSession(TempFolder(), 1))
		{
			s.Boot();
			s.Run("wait 3");
			Assert.Contains("the game quit", s.Run("key Escape"));
		}
	}
}
