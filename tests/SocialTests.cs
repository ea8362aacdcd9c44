using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Facebook.Unity;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Facebook, the cloud save and Google Play on the map (jobs 20-22), against the save server
/// stand-in on a free port.
/// </summary>
public class SocialTests : IDisposable
{
	readonly SaveServer server = new SaveServer();

	public SocialTests()
	{
		server.Start();
	}

	public void Dispose()
	{
		FB.LogOut();
		server.Stop();
	}

	/// <summary>A fresh launch on the map, with no Facebook friends; <paramref name="before"/> sets the saved state first.</summary>
	HostSession ToMap(string folder, Action before = null)
	{
		HostSession s = new HostSession(folder, 1);
		Settings.SaveServer = server.BaseUrl;
		Settings.FacebookUserId = "u42";
		Settings.FacebookFriends = new string[0];
		s.Boot();
		before?.Invoke();
		s.Run("wait 3");
		s.Run("call StartPage.startButtonClick");
		s.Run("call MainButton.RoomPlayButton");
		s.Run("wait 3");
		Assert.Equal("map", Player.ActiveScene);
		return s;
	}

	/// <summary>Runs frames until the condition holds; server answers come in real time.</summary>
	static void Until(Func<bool> done)
	{
		for (DateTime end = DateTime.Now.AddSeconds(20); !done(); Thread.Sleep(1))
		{
			Assert.True(DateTime.Now < end, "timed out");
			Player.Frame();
		}
	}

	static bool On(string name)
	{
		GameObject go = GameObject.Find("UI Root/PanelFacebook/" + name);
		return go != null && go.activeInHierarchy;
	}

	/// <summary>Logs in through the panel and waits for the cloud save to answer.</summary>
	static void LogIn(HostSession s)
	{
		Assert.Equal("", s.Run("call FacebookFriendList.ShowFriendPanel"));
		Assert.True(On("LoginFullPanel"));
		Assert.Equal("", s.Run("call FacebookFriendList.LoginFacebook"));
		Until(() => On("FriendListFullPanel"));
		Assert.False(On("LoginFullPanel") || On("FBLoadingPanel"));
		// The friends and their pictures come a frame each after the panel opens.
		s.Run("wait 0.1");
	}

	static void NoExceptions()
	{
		string bad = Player.Log.FirstOrDefault(l => l.StartsWith("Exception"));
		Assert.True(bad == null, bad);
	}

	JsonElement Record()
	{
		using (HttpClient http = new HttpClient())
		{
			string json = http.GetStringAsync(server.BaseUrl + "/gdata/?name=" + Uri.EscapeDataString("Fu42@" + Application.identifier + ".user")).Result;
			return JsonDocument.Parse(json).RootElement.GetProperty("data");
		}
	}

	[Fact]
	public void LoginShowsTheFriendsAndLogoutShowsTheLoginPanelAgain()
	{
		using (HostSession s = ToMap(StartTests.TempFolder()))
		{
			Settings.FacebookFriends = new[] { "f1:Ann", "f2:Bob" };
			LogIn(s);
			string show = s.Run("show");
			Assert.Contains("FriendInfo(Clone)/Name: Ann", show);
			Assert.Contains("FriendInfo(Clone)/Name: Bob", show);
			Assert.True(On("FBRewardPanel"));
			s.Run("wait 2.5");
			Assert.False(On("FBRewardPanel"));
			s.Run("call FacebookFriendList.HideFriendListFullPanel");
			Assert.False(On("FriendListFullPanel") || GameData.isPanelOpen);
			s.Run("call FacebookFriendList.LoginOutFacebook");
			Assert.False(FB.IsLoggedIn);
			s.Run("call FacebookFriendList.ShowFriendPanel");
			Assert.True(On("LoginFullPanel") && !On("FriendListFullPanel"));
			s.Run("call FacebookFriendList.HideLoginFullPanel");
			Assert.False(On("LoginFullPanel"));
			NoExceptions();
		}
	}

	[Fact]
	public void InvitingFriendsGivesThirtyCoinsEachUpToThreeHundred()
	{
		string[] twelve = Enumerable.Range(1, 12).Select(i => "f" + i).ToArray();
		using (HostSession s = ToMap(StartTests.TempFolder()))
		{
			Settings.FacebookFriends = twelve.Take(3).ToArray();
			LogIn(s);
			int coins = Commondata.coin_count;
			s.Run("call FacebookFriendList.InviteFBFriends");
			s.Run("wait 0.1");
			Assert.Equal(coins + 90, Commondata.coin_count);
			Settings.FacebookFriends = twelve;
			s.Run("call FacebookFriendList.InviteFBFriends");
			s.Run("wait 0.1");
			Assert.Equal(coins + 90 + 300, Commondata.coin_count);
			NoExceptions();
		}
	}

	[Fact]
	public void NoFriendsShowsTheInviteTipAndSendingALifeGoesToTheFriends()
	{
		using (HostSession s = ToMap(StartTests.TempFolder()))
		{
			LogIn(s);
			Assert.Contains("NoFriendTips/Label: Invite your friends!", s.Run("show"));
			Settings.FacebookFriends = new[] { "f1", "f2" };
			int coins = Commondata.coin_count, hearts = Commondata.HeartNumber;
			s.Run("call FacebookFriendList.SendHeart");
			s.Run("wait 0.1");
			Assert.Contains("----SendHeartFB-----f1,f2", Player.Log);
			Assert.Equal(coins, Commondata.coin_count);
			Assert.Equal(hearts, Commondata.HeartNumber);
			NoExceptions();
		}
	}

	[Fact]
	public void ShareOpensTheShareDialogWithTheStoreLink()
	{
		using (HostSession s = ToMap(StartTests.TempFolder()))
		{
			s.Run("call FacebookFriendList.ShareFB");
			s.Run("call FacebookFriendList.GetAppLink");
			s.Run("wait 0.1");
			Assert.Contains(Player.Log, l => l.StartsWith("share: Share to Friends: ") && l.EndsWith(GameData.googleShareUrl + Application.identifier));
			Assert.Contains("{\"url\":\"\"}", Player.Log);
			NoExceptions();
		}
	}

	[Fact]
	public void LoginUploadsTheProgressAndEachMapVisitUpdatesIt()
	{
		using (HostSession s = ToMap(StartTests.TempFolder()))
		{
			Assert.Equal(JsonValueKind.Object, Record().ValueKind);
			GameDataManager.Instance.SyncLevelData("32".ToCharArray());
			GameDataManager.Instance.setLevelNum(2);
			LogIn(s);
			JsonElement r = Record()[0];
			Assert.Equal("3", r.GetProperty("current_level").GetString());
			Assert.Equal("320", r.GetProperty("level_score").GetString());
			Assert.StartsWith(Commondata.coin_count + ",", r.GetProperty("inventory").GetString());

			// Back on the map (through the start page and home), the signed-in progress is sent again.
			GameDataManager.Instance.SyncLevelData("321".ToCharArray());
			GameDataManager.Instance.setLevelNum(3);
			s.Run("call PanelManager.backLoadingScene");
			s.Run("wait 3");
			s.Run("call StartPage.startButtonClick");
			s.Run("call MainButton.RoomPlayButton");
			Until(() => Record()[0].GetProperty("current_level").GetString() == "4");
			Assert.Equal("3210", Record()[0].GetProperty("level_score").GetString());
			Assert.Equal(1, Record().GetArrayLength());
			NoExceptions();
		}
	}

	[Fact]
	public void LoginOnANewDeviceRestoresLevelsStarsCoinsAndBoosters()
	{
		string inventory;
		using (HostSession s = ToMap(StartTests.TempFolder()))
		{
			GameDataManager.Instance.SyncLevelData("3321".ToCharArray());
			GameDataManager.Instance.setLevelNum(4);
			GameDataManager.Instance.SyncData(Commondata.coin_count + 5, 1, 2, 3, 4, 5);
			LogIn(s);
			inventory = Record()[0].GetProperty("inventory").GetString();
		}
		using (HostSession s = ToMap(StartTests.TempFolder()))
		{
			Assert.Equal(1, GameDataManager.Instance.getCurrentLevelNum());
			s.Run("call FacebookFriendList.ShowFriendPanel");
			s.Run("call FacebookFriendList.LoginFacebook");
			Until(() => On("FBLoadingPanel/Sync"));
			Until(() => On("FriendListFullPanel"));
			Assert.Equal(inventory, string.Join(",", Commondata.coin_count, PropertyData.property_num_ref, PropertyData.property_num_one, PropertyData.property_num_nine, PropertyData.property_num_h, PropertyData.property_num_v));
			Assert.Equal(new[] { 3, 3, 2, 1, 0 }, Enumerable.Range(1, 5).Select(GameDataManager.Instance.getLevelStars));
			// The record's level_score covers the current level too, so one level more opens.
			Assert.Equal(6, GameDataManager.Instance.getCurrentLevelNum());
			NoExceptions();
		}
	}

	[Fact]
	public void GooglePlayConnectsSubmitsScoresAndAchievementsThenShowsTheLeaderboards()
	{
		using (HostSession s = ToMap(StartTests.TempFolder()))
		{
			// Seven levels played, fifteen stars.
			GameDataManager.Instance.SyncLevelData("3222222".ToCharArray());
			GameDataManager.Instance.setLevelNum(7);
			GameDataManager.Instance.setLevelNumber(7);
			PlayerPrefs.SetInt("SnowTotalNumber", 15);
			s.Run("call GoogleLogin.buttonClicked");
			s.Run("wait 0.1");
			Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
			GooglePlayManager gp = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance;
			Assert.Equal(7, gp.Scores[SubmitAchievement.googleLoaderBoardId[0]]);
			Assert.Equal(15, gp.Scores[SubmitAchievement.googleLoaderBoardId[1]]);
			Assert.Equal(7, gp.Achievements[SubmitAchievement.googleAchievementId[0]].CurrentSteps);
			Assert.Equal(15, gp.Achievements[SubmitAchievement.googleAchievementId[3]].CurrentSteps);
			s.Run("call GoogleLogin.buttonClicked");
			Assert.Contains("google play: leaderboards", Player.Log);
			s.Run("call GoogleLogin.closeGooglePanel");
			Assert.False(GameData.isPanelOpen);
			NoExceptions();
		}
	}
	/// <summary>A swap of two neighbours that makes a match, by the board's own rules.</summary>
	static string MatchingSwap(GameManager gm)
	{
		Func<string, object[], bool> call = (name, args) => (bool?)typeof(GameManager).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(gm, args) ?? false;
		foreach (Board a in gm.board)
		{
			foreach (Board b in new[] { a.right, a.top })
			{
				if (b == null || !call("canSwapCells", new object[] { a, b }))
				{
					continue;
				}
				call("swapData", new object[] { a, b });
				bool match = call("makesMatch", new object[] { a }) || call("makesMatch", new object[] { b });
				call("swapData", new object[] { a, b });
				if (match)
				{
					return string.Join(" ", a.arrayRef[0], a.arrayRef[1], b.arrayRef[0], b.arrayRef[1]);
				}
			}
		}
		return null;
	}

	[Fact]
	public void AWinSubmitsTheLevelAndStarScores()
	{
		using (HostSession s = ToMap(StartTests.TempFolder(), () =>
		{
			// Level 1 won with three stars, the tutorials done.
			GameDataManager.Instance.SyncLevelData("3".ToCharArray());
			GameDataManager.Instance.setLevelNum(1);
			GameDataManager.Instance.setLevelNumber(1);
			GameDataManager.Instance.ChangeGuideLevelgameL(99);
			PlayerPrefs.SetInt("SnowTotalNumber", 3);
		}))
		{
			s.Run("call GoogleLogin.buttonClicked");
			s.Run("wait 0.1");
			GooglePlayManager gp = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance;
			string levels = SubmitAchievement.googleLoaderBoardId[0], stars = SubmitAchievement.googleLoaderBoardId[1];
			Assert.Equal(1, gp.Scores[levels]);
			Assert.Equal(3, gp.Scores[stars]);
			gp.Scores.Clear();

			HostSession.Active(typeof(ButtonSprite)).Cast<ButtonSprite>().First(b => b.thisLevelNum == 2).openPlayPanel();
			s.Run("wait 1");
			s.Run("call PanelPlay.PlayGame");
			s.Run("wait 4");
			Assert.Equal("GameScene", Player.ActiveScene);
			// The goals all but reached: the next match wins.
			for (int i = 0; i < JMFUtils.wc.numToGet.Length; i++)
			{
				JMFUtils.gm.matchCount[i] = JMFUtils.wc.numToGet[i];
			}
			Assert.Equal("", s.Run("swap " + MatchingSwap(JMFUtils.gm)));
			s.Run("wait 6");
			Assert.True(JMFUtils.wc.isPlayerWon());
			Assert.Equal(2, gp.Scores[levels]);
			Assert.Equal(PlayerPrefs.GetInt("SnowTotalNumber"), gp.Scores[stars]);
			NoExceptions();
		}
	}
}
