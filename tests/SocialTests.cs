/*
 * Drives the map's Facebook panels, cloud save and Google Play button against a local save server,
 * then checks the screen, the coin count and the record the server holds. xUnit builds a new
 * instance for each test, so each test gets its own server, started in the constructor and stopped
 * in Dispose after a Facebook logout. ToMap points Settings at that server with a fixed user id
 * and an empty friend list before launching the map, so a test that wants friends sets
 * Settings.FacebookFriends afterwards. LogIn goes through the panels and waits with Until, and
 * Record reads the stored save back over HTTP.
 */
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
/// Facebook, the cloud save and Google Play on the map, against the save server
/// stand-in on a free port.
/// </summary>
public class SocialTests : IDisposable
{
	/// <summary>
	/// Each test has its own server, so the records one test uploads are never seen by another.
	/// </summary>
	readonly SaveServer server = new SaveServer();

	public SocialTests()
	{
		server.Start();
	}

	/// <summary>
	/// FB login state is static, so the logout keeps one test's login from carrying into the next
	/// test's launch.
	/// </summary>
	public void Dispose()
	{
		FB.LogOut();
		server.Stop();
	}

	/// <summary>A fresh launch on the map, with no Facebook friends; <paramref name="before"/> sets the saved state first.</summary>
	HostSession ToMap(Action<GameDataManager> before = null)
	{
		// These must be set before Game.Map so the launch already uses this server, the id "u42"
		// and no friends. Record builds its lookup name from the same id.
		Settings.SaveServer = server.BaseUrl;
		Settings.FacebookUserId = "u42";
		Settings.FacebookFriends = new string[0];
		return Game.Map(before);
	}

	/// <summary>Runs frames until the condition holds; server answers come in real time.</summary>
	static void Until(Func<bool> done)
	{
		// The deadline is wall-clock time, not game time, because server replies arrive in real
		// time. Each pass runs one frame and sleeps 1 ms, and the test fails with "timed out"
		// after 20 s.
		for (DateTime end = DateTime.Now.AddSeconds(20); !done(); Thread.Sleep(1))
		{
			Assert.True(DateTime.Now < end, "timed out");
			Player.Frame();
		}
	}

	/// <summary>
	/// Paths are relative to the Facebook panel: On("LoginFullPanel") checks "UI
	/// Root/PanelFacebook/LoginFullPanel".
	/// </summary>
	static bool On(string name) => Game.On("UI Root/PanelFacebook/" + name);

	/// <summary>Logs in through the panel and waits for the cloud save to answer.</summary>
	static void LogIn(HostSession s)
	{
		// Before login the friend panel shows only the login panel. After login the friend list
		// must replace it, with neither the login panel nor the loading panel left on screen.
		Game.Call(s, "FacebookFriendList.ShowFriendPanel");
		Assert.True(On("LoginFullPanel"));
		Game.Call(s, "FacebookFriendList.LoginFacebook");
		Until(() => On("FriendListFullPanel"));
		Assert.False(On("LoginFullPanel") || On("FBLoadingPanel"));
		// The friends and their pictures come a frame each after the panel opens.
		s.Run("wait 0.1");
	}

	JsonElement Record()
	{
		using (HttpClient http = new HttpClient())
		{
			// The record name is "F", the user id, "@", the application identifier and ".user", so
			// for "u42" it starts "Fu42@". .Result blocks until the server answers.
			string json = http.GetStringAsync(server.BaseUrl + "/gdata/?name=" + Uri.EscapeDataString("Fu42@" + Application.identifier + ".user")).Result;
			// Before any upload "data" is an object. After one it is an array, and its first
			// element holds the progress.
			return JsonDocument.Parse(json).RootElement.GetProperty("data");
		}
	}

	[Fact]
	public void LoginShowsTheFriendsAndLogoutShowsTheLoginPanelAgain()
	{
		using (HostSession s = ToMap())
		{
			// This replaces ToMap's empty list before login, and the login then lists both names.
			Settings.FacebookFriends = new[] { "f1:Ann", "f2:Bob" };
			LogIn(s);
			string show = s.Run("show");
			Assert.Contains("FriendInfo(Clone)/Name: Ann", show);
			Assert.Contains("FriendInfo(Clone)/Name: Bob", show);
			Assert.True(On("FBRewardPanel"));
			// The reward panel shown on login closes on its own within 2.5 s.
			s.Run("wait 2.5");
			Assert.False(On("FBRewardPanel"));
			s.Run("call FacebookFriendList.HideFriendListFullPanel");
			// Closing the friend list must also clear the shared isPanelOpen flag.
			Assert.False(On("FriendListFullPanel") || GameData.isPanelOpen);
			s.Run("call FacebookFriendList.LoginOutFacebook");
			Assert.False(FB.IsLoggedIn);
			s.Run("call FacebookFriendList.ShowFriendPanel");
			Assert.True(On("LoginFullPanel") && !On("FriendListFullPanel"));
			s.Run("call FacebookFriendList.HideLoginFullPanel");
			Assert.False(On("LoginFullPanel"));
			// Logging in again, here and on a new map, answers only the panel on screen.
			LogIn(s);
			Game.Call(s, "PanelManager.backLoadingScene");
			Game.Enter(s);
			s.Run("call FacebookFriendList.LoginOutFacebook");
			LogIn(s);
			// Logging in again after a logout and after re-entering the map must leave exactly one
			// FacebookFriendList handler on this private static delegate, read by reflection. The
			// Single check fails if an earlier friend panel is still subscribed.
			Delegate noUpdate = (Delegate)typeof(UserSaveController).GetField("OnNoUpdateCompleteAction", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Assert.Single(noUpdate.GetInvocationList(), h => h.Target is FacebookFriendList);
			Game.NoExceptions();
		}
	}

	[Fact]
	public void InvitingFriendsGivesThirtyCoinsEachUpToThreeHundred()
	{
		// These are twelve ids, "f1" to "f12", with no display names.
		string[] twelve = Enumerable.Range(1, 12).Select(i => "f" + i).ToArray();
		using (HostSession s = ToMap())
		{
			Settings.FacebookFriends = twelve.Take(3).ToArray();
			LogIn(s);
			int coins = Commondata.coin_count;
			s.Run("call FacebookFriendList.InviteFBFriends");
			s.Run("wait 0.1");
			// Three invited friends at 30 coins each give 90.
			Assert.Equal(coins + 90, Commondata.coin_count);
			Settings.FacebookFriends = twelve;
			s.Run("call FacebookFriendList.InviteFBFriends");
			s.Run("wait 0.1");
			// Twelve friends at 30 coins each would give 360, but the payout is capped at 300.
			Assert.Equal(coins + 90 + 300, Commondata.coin_count);
			Game.NoExceptions();
		}
	}

	[Fact]
	public void NoFriendsShowsTheInviteTipAndALifeCanBeSent()
	{
		using (HostSession s = ToMap())
		{
			LogIn(s);
			// With no friends the list shows the invite tip. SendHeart is then only checked for
			// running without exceptions.
			Assert.Contains("NoFriendTips/Label: Invite your friends!", s.Run("show"));
			Settings.FacebookFriends = new[] { "f1", "f2" };
			s.Run("call FacebookFriendList.SendHeart");
			s.Run("wait 0.1");
			Game.NoExceptions();
		}
	}

	[Fact]
	public void ShareOpensTheShareDialogWithTheStoreLink()
	{
		using (HostSession s = ToMap())
		{
			s.Run("call FacebookFriendList.ShareFB");
			s.Run("call FacebookFriendList.GetAppLink");
			s.Run("wait 0.1");
			// The player logs the share, and its text must end with the store share url followed
			// by the application identifier.
			Assert.Contains(Player.Log, l => l.StartsWith("share: Share to Friends: ") && l.EndsWith(GameData.googleShareUrl + Application.identifier));
			Game.NoExceptions();
		}
	}

	[Fact]
	public void LoginUploadsTheProgressAndEachMapVisitUpdatesIt()
	{
		using (HostSession s = ToMap())
		{
			// An object rather than an array means nothing is stored for this user yet.
			Assert.Equal(JsonValueKind.Object, Record().ValueKind);
			// Stars "32" and level 2 are uploaded as current_level "3" and level_score "320". The
			// inventory starts with the coin count and a comma.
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
			Game.Call(s, "PanelManager.backLoadingScene");
			Game.Enter(s);
			// After stars "321" and level 3, the map visit uploads current_level "4" and
			// level_score "3210". An array length of 1 shows the record was replaced, not
			// appended.
			Until(() => Record()[0].GetProperty("current_level").GetString() == "4");
			Assert.Equal("3210", Record()[0].GetProperty("level_score").GetString());
			Assert.Equal(1, Record().GetArrayLength());
			Game.NoExceptions();
		}
	}

	[Fact]
	public void LoginOnANewDeviceRestoresLevelsStarsCoinsAndBoosters()
	{
		// The uploaded inventory is kept from the first launch to compare against the restored
		// values.
		string inventory;
		using (HostSession s = ToMap())
		{
			GameDataManager.Instance.SyncLevelData("3321".ToCharArray());
			GameDataManager.Instance.setLevelNum(4);
			// The inventory order checked on the second launch is coins, then reshuffle, one,
			// nine, h and v boosters.
			GameDataManager.Instance.SyncData(Commondata.coin_count + 5, 1, 2, 3, 4, 5);
			LogIn(s);
			inventory = Record()[0].GetProperty("inventory").GetString();
		}
		using (HostSession s = ToMap())
		{
			// The second launch starts at level 1, so everything checked after login comes from
			// the server.
			Assert.Equal(1, GameDataManager.Instance.getCurrentLevelNum());
			s.Run("call FacebookFriendList.ShowFriendPanel");
			s.Run("call FacebookFriendList.LoginFacebook");
			// Login on this launch goes through the loading panel's Sync step before the friend
			// list opens.
			Until(() => On("FBLoadingPanel/Sync"));
			Until(() => On("FriendListFullPanel"));
			Assert.Equal(inventory, string.Join(",", Commondata.coin_count, PropertyData.property_num_ref, PropertyData.property_num_one, PropertyData.property_num_nine, PropertyData.property_num_h, PropertyData.property_num_v));
			// Stars "3321" come back as 3, 3, 2, 1 for levels 1 to 4 and 0 for level 5. The
			// current level is 5, one past the saved 4.
			Assert.Equal(new[] { 3, 3, 2, 1, 0 }, Enumerable.Range(1, 5).Select(GameDataManager.Instance.getLevelStars));
			Assert.Equal(5, GameDataManager.Instance.getCurrentLevelNum());
			Game.NoExceptions();
		}
	}

	[Fact]
	public void GooglePlayConnectsSubmitsScoresAndAchievementsThenShowsTheLeaderboards()
	{
		using (HostSession s = ToMap())
		{
			// Seven levels played, fifteen stars.
			GameDataManager.Instance.SyncLevelData("3222222".ToCharArray());
			GameDataManager.Instance.setLevelNum(7);
			GameDataManager.Instance.setLevelNumber(7);
			PlayerPrefs.SetInt("SnowTotalNumber", 15);
			// Levels 5 to 7 won in a row, two bosses beaten.
			PlayerPrefs.SetString("PassFiveLevel", "5,6,7");
			PlayerPrefs.SetInt("BeatDragonTimes", 2);
			// Seven levels and 15 stars go to the two leaderboards. Achievement 0 gets 7 steps and
			// achievement 3 gets 15. Achievement 13 gets 3 steps, one for each level in "5,6,7".
			// Achievement 11 gets the boss count of 2 and stays locked.
			s.Run("call GoogleLogin.buttonClicked");
			s.Run("wait 0.1");
			Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
			GooglePlayManager gp = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance;
			Assert.Equal(7, gp.Scores[SubmitAchievement.googleLoaderBoardId[0]]);
			Assert.Equal(15, gp.Scores[SubmitAchievement.googleLoaderBoardId[1]]);
			Assert.Equal(7, gp.Achievements[SubmitAchievement.googleAchievementId[0]].CurrentSteps);
			Assert.Equal(15, gp.Achievements[SubmitAchievement.googleAchievementId[3]].CurrentSteps);
			Assert.Equal(3, gp.Achievements[SubmitAchievement.googleAchievementId[13]].CurrentSteps);
			Assert.Equal(2, gp.Achievements[SubmitAchievement.googleAchievementId[11]].CurrentSteps);
			Assert.False(gp.Achievements[SubmitAchievement.googleAchievementId[11]].Unlocked);
			// Once connected, a second press opens the leaderboards instead.
			s.Run("call GoogleLogin.buttonClicked");
			Assert.Contains("google play: leaderboards", Player.Log);
			s.Run("call GoogleLogin.closeGooglePanel");
			Assert.False(GameData.isPanelOpen);
			Game.NoExceptions();
		}
	}
}
