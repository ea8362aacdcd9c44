/*
 * Drives the level map and its panels. Game.Map takes a setup action on GameDataManager (levels,
 * hearts, coins, PlayerPrefs) and opens the map. Panels are opened and pressed through Game.Call
 * and s.Run, and results are read from game statics, PlayerPrefs, UI objects and the stored GDE
 * records that Saved fetches. Several tests go back to the loading scene and re-enter the map,
 * checking that a reward or hint is not given twice.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using GameDataEditor;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The level map and its panels, reached from the start page through home.
/// </summary>
public class MapTests
{
	/// <summary>
	/// Sum of the five booster counts, so a reward of any booster shows up as a rise in this one
	/// number.
	/// </summary>
	static int Boosters()
	{
		return PropertyData.property_num_one + PropertyData.property_num_nine + PropertyData.property_num_h + PropertyData.property_num_v + PropertyData.property_num_ref;
	}

	/// <summary>
	/// Fetches a stored GDE record by key and fails the test if there is none.
	/// </summary>
	static T Saved<T>(string key) where T : IGDEData, new()
	{
		T data;
		Assert.True(GDEDataManager.DataDictionary.TryGetCustom(key, out data));
		return data;
	}

	/// <summary>
	/// Whole seconds since the Unix epoch in UTC; setHeartTime gets this as a string, and Now() -
	/// 1300 dates a heart timer 1300 s back.
	/// </summary>
	static long Now()
	{
		return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
	}

	[Fact]
	public void MapShowsProgressStarsCoinsSnowAndLives()
	{
		using (HostSession s = Game.Map(g =>
		{
			// Stars per level as digits: level 1 has 3, level 2 has 2, level 3 has 1 and level 4
			// has 0.
			g.SyncLevelData("3210".ToCharArray());
			g.setLevelNum(4);
			g.setHeartNum(3);
			g.setHeartTime(Now().ToString());
			PlayerPrefs.SetInt("SnowTotalNumber", 6);
		}))
		{
			// The first run's 200 coins at home; a map load adds none.
			Assert.Equal(200, Commondata.coin_count);
			// With setLevelNum(4), level 5 draws as current, level 3 as full, and level 6 as empty
			// with its number hidden.
			Assert.True(Game.Level(5).currentShine.activeSelf);
			Assert.Equal("LevelCurrent", Game.Level(5).bg.sprite.name);
			Assert.Equal("LevelFull", Game.Level(3).bg.sprite.name);
			Assert.Equal("LevelEmpty", Game.Level(6).bg.sprite.name);
			Assert.False(Game.Level(6).label.gameObject.activeSelf);
			ScoreStarFromMemory two = Game.Level(2).GetComponent<ScoreStarFromMemory>();
			Assert.Equal(new[] { "StarFull", "StarFull", "StarEmpty" }, new[] { two.stars_1.sprite.name, two.stars_2.sprite.name, two.stars_3.sprite.name });
			Assert.True(Game.On("Canvas/Map/Content/Sections/Map1"));
			string show = s.Run("show");
			// The coin label uses invariant "#,0" grouping: 200 stays "200" and 1000 would read
			// "1,000".
			Assert.Contains("label UI Root/TopPanel/Coin/Label: " + Commondata.coin_count.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture), show);
			Assert.Contains("label UI Root/TopPanel/Snow/Label: 6", show);
			Assert.Contains("label UI Root/TopPanel/Heart/Num: 3", show);
			// Three hearts light the first three of the five heart icons.
			Assert.Equal(new[] { true, true, true, false, false }, Enumerable.Range(1, 5).Select(i => Game.On("UI Root/TopPanel/Heart/Hearts/" + i)));
		}
	}

	[Fact]
	public void PickingALevelOpensThePlayPanelWithItsGoalsThenTheBoard()
	{
		using (HostSession s = Game.Map(g => { g.setLevelNum(2); g.setHeartNum(5); }))
		{
			// With setLevelNum(2), pressing level 9 opens no play panel and does not store 9 as
			// the chosen level.
			Game.Call(s, "9:ButtonSprite.openPlayPanel");
			s.Run("wait 1");
			Assert.False(Game.On("UI Root/PanelPlay"));
			Assert.NotEqual(9, PlayerPrefs.GetInt("MathThree_Level_Name"));

			Game.Call(s, "3:ButtonSprite.openPlayPanel");
			s.Run("wait 1");
			string show = s.Run("show");
			// Level 3 is stored under MathThree_Level_Name, and the panel shows its single goal,
			// 22 of sprite target_5, with the second goal slot hidden.
			Assert.Equal(3, PlayerPrefs.GetInt("MathThree_Level_Name"));
			Assert.Contains("label UI Root/PanelPlay/bg2/Level: 3", show);
			Assert.Contains("label UI Root/PanelPlay/bg2/Target/Name: Target", show);
			Assert.Contains("label UI Root/PanelPlay/bg2/Target/Goal0/Num: x 22", show);
			Assert.Equal("target_5", GameObject.Find("UI Root/PanelPlay/bg2/Target/Goal0/bg").GetComponent<UISprite>().spriteName);
			Assert.False(Game.On("UI Root/PanelPlay/bg2/Target/Goal1"));

			Game.Call(s, "PanelPlay.CLoseLayer");
			s.Run("wait 1");
			Assert.False(Game.On("UI Root/PanelPlay"));
			// With no hearts left, pressing a level opens the heart panel instead of the play
			// panel.
			GameDataManager.Instance.setHeartNum(0);
			Game.Call(s, "2:ButtonSprite.openPlayPanel");
			s.Run("wait 1");
			Assert.True(Game.On("UI Root/PanelHeart"));
			Assert.False(Game.On("UI Root/PanelPlay"));
			Game.Call(s, "HeartPanelManager.CloseMyself");

			GameDataManager.Instance.setHeartNum(5);
			Game.Call(s, "3:ButtonSprite.openPlayPanel");
			s.Run("wait 1");
			// With hearts restored, Play from the panel loads GameScene.
			Game.Call(s, "PanelPlay.PlayGame");
			s.Run("wait 1");
			Assert.Equal("GameScene", Player.ActiveScene);
		}
	}

	[Fact]
	public void LivesRefillOverTimeAndForCoins()
	{
		// Two hearts, a timer started 1300 s ago, and 3000 coins for the purchase below.
		using (HostSession s = Game.Map(g => { g.setHeartNum(2); g.setHeartTime((Now() - 1300).ToString()); g.addConin_Count(3000); }))
		{
			s.Run("wait 2");
			// The elapsed time has refilled two hearts (2 → 4), and the countdown to the next
			// heart reads 07:xx or 08:xx.
			Assert.Equal(4, GameDataManager.Instance.getHeartNum());
			string timer = GameObject.Find("UI Root/TopPanel/Heart/Time").GetComponent<UILabel>().text;
			Assert.Matches("^0[7-8]:[0-5][0-9]$", timer);

			int coins = Commondata.coin_count;
			Game.Call(s, "PanelManager.OpenHeartPanel");
			// One heart short of five, the panel offers +1.
			Assert.Contains("label UI Root/PanelHeart/AddLives: +1", s.Run("show"));
			// Buying fills hearts to 5 for 3000 coins, closes the panel and saves heart_num; at
			// full, the timer label reads MAX.
			Game.Call(s, "HeartPanelManager.BuyButtonCallBack");
			Assert.Equal(5, GameDataManager.Instance.getHeartNum());
			Assert.Equal(coins - 3000, Commondata.coin_count);
			Assert.False(Game.On("UI Root/PanelHeart"));
			Assert.Equal(5, Saved<GDEglobal_dataData>(GDEItemKeys.global_data_global_item).heart_num);
			s.Run("wait 1");
			Assert.Equal("MAX", GameObject.Find("UI Root/TopPanel/Heart/Time").GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void DailyRewardPaysTheDaysPrizeOnceADayAndKeepsTheStreak()
	{
		using (HostSession s = Game.Map(g =>
		{
			// A two-day streak with both days collected and the last reward yesterday, so today is
			// day 3 and the panel opens.
			g.SetTotalRewardDays(2);
			g.SetDayReward(0, true);
			g.SetDayReward(1, true);
			g.SetRewardDay(DateTime.Today.AddDays(-1).DayOfYear);
			g.SetRewardYear(DateTime.Today.AddDays(-1).Year);
		}))
		{
			Assert.True(Game.On("UI Root/PanelDailyReward"));
			int one = PropertyData.property_num_one;
			// Day 3's prize is one property_num_one; the saved record moves to 3 days, today's day
			// of year, and isReward[2].
			Game.Call(s, "PanelDailyReward.Reward");
			Assert.Equal(one + 1, PropertyData.property_num_one);
			GDEdailyreward_default_dailyData saved = Saved<GDEdailyreward_default_dailyData>(GDEItemKeys.dailyreward_default_daily_rewardData);
			Assert.Equal(3, saved.days);
			Assert.Equal(DateTime.Today.DayOfYear, saved.day);
			Assert.True(saved.isReward[2]);
			// Ticking the reminder box schedules a daily reminder; unticking it cancels that one.
			Game.Call(s, "PanelDailyReward.ReNotification");
			int id = PlayerPrefs.GetInt("DailyRewardNotificationID");
			Assert.Contains(NotificationManager.Scheduled, n => n.Id == id && n.Title == "Daily Reward");
			Game.Call(s, "PanelDailyReward.ReNotification");
			Assert.DoesNotContain(NotificationManager.Scheduled, n => n.Id == id);
			Game.Call(s, "PanelDailyReward.CLoseLayer");
			Assert.False(Game.On("UI Root/PanelDailyReward"));

			// Re-entering the map the same day shows no panel, gives no second prize and keeps the
			// streak at 3.
			Game.Call(s, "PanelManager.backLoadingScene");
			Game.Enter(s);
			Assert.False(Game.On("UI Root/PanelDailyReward"));
			Assert.Equal(one + 1, PropertyData.property_num_one);
			Assert.Equal(3, Saved<GDEdailyreward_default_dailyData>(GDEItemKeys.dailyreward_default_daily_rewardData).days);
		}
	}

	[Fact]
	public void LuckyWheelSpinsFreeOnceADayThenForCoinsAndPays()
	{
		using (HostSession s = Game.Map(g => g.addConin_Count(1000)))
		{
			// DayIsLucky 0 means no spin yet today, and the down panel shows the spin label.
			Assert.Equal(0, PlayerPrefs.GetInt("DayIsLucky"));
			Assert.True(Game.On("UI Root/DownPanel/LuckySpinLbl"));
			Game.Call(s, "PanelLucky.luckyPanelShow");
			Assert.True(Game.On("UI Root/PanelLucky"));
			int coins = Commondata.coin_count, boosters = Boosters();
			// The first spin is free, sets DayIsLucky to 1 and starts the wheel; after 10 s it has
			// stopped and paid coins or a booster.
			Game.Call(s, "PanelLucky.LuckySpinBtn");
			Assert.Equal(coins, Commondata.coin_count);
			Assert.Equal(1, PlayerPrefs.GetInt("DayIsLucky"));
			Assert.True(LuckySpin.isRotation);
			s.Run("wait 10");
			Assert.False(LuckySpin.isRotation);
			Assert.True(Commondata.coin_count > coins || Boosters() > boosters);

			coins = Commondata.coin_count;
			// The second spin costs 1000 and sets DayIsLucky to 2, after which the spin label is
			// hidden.
			Game.Call(s, "PanelLucky.LuckySpinBtn");
			Assert.Equal(coins - 1000, Commondata.coin_count);
			Assert.Equal(2, PlayerPrefs.GetInt("DayIsLucky"));
			s.Run("wait 10");
			Game.Call(s, "PanelLucky.CLoseLayer");
			Assert.False(Game.On("UI Root/PanelLucky"));
			Assert.False(Game.On("UI Root/DownPanel/LuckySpinLbl"));
		}
	}

	[Fact]
	public void SnowMissionPaysItsStepOnceTheGoalIsReached()
	{
		using (HostSession s = Game.Map(g => PlayerPrefs.SetInt("SnowTotalNumber", 25)))
		{
			// With 25 snow, the down-panel snow label reads 1.
			Assert.Contains("label UI Root/DownPanel/SnowLbl/Label: 1", s.Run("show"));
			Game.Call(s, "PanelSnowMission.SnowPanelShow");
			Assert.True(Game.On("UI Root/PanelSnowMission/ButtonReward"));
			int one = PropertyData.property_num_one;
			// Claiming the step records SnowRewardNomber 1 and gives one property_num_one; after 3
			// s the collect button replaces the reward button and the next goal reads 40.
			Game.Call(s, "PanelSnowMission.rewardBtnClick");
			Assert.Equal(1, PlayerPrefs.GetInt("SnowRewardNomber"));
			Assert.Equal(one + 1, PropertyData.property_num_one);
			s.Run("wait 3");
			Assert.True(Game.On("UI Root/PanelSnowMission/ButtonCollect"));
			Assert.False(Game.On("UI Root/PanelSnowMission/ButtonReward"));
			Assert.Contains("label UI Root/PanelSnowMission/Goal: 40", s.Run("show"));
			PanelSnowMission panel = GameObject.Find("UI Root/PanelSnowMission").GetComponent<PanelSnowMission>();
			Game.Call(s, "PanelSnowMission.CLoseLayer");
			// After the claim, closing the panel hides the snow label on the down panel.
			Assert.False(Game.On("UI Root/DownPanel/SnowLbl"));
			// Closed before its banner loads: that banner goes too.
			panel.SnowPanelShow();
			panel.CLoseLayer();
			s.Run("wait 0.1");
			// No banner remains under GameDataManager.banner_id.
			Assert.Null(GoogleMobileAd.GetBanner(GameDataManager.banner_id));
		}
	}

	[Fact]
	public void SnowLevelListShowsLevelsLackingStarsAndOpensOne()
	{
		// Stars 3, 2 and 0 for levels 1 to 3, with setLevelNum(3).
		using (HostSession s = Game.Map(g => { g.SyncLevelData("320".ToCharArray()); g.setLevelNum(3); }))
		{
			Game.Call(s, "PanelSnow.snowPanelShow");
			Assert.True(Game.On("UI Root/PanelSnow"));
			Transform buttons = GameObject.Find("UI Root/PanelSnow/Buttons").transform;
			// The list holds levels 2, 3 and 4: level 1 has three stars and is left out.
			Assert.Equal(new[] { "2", "3", "4" }, Enumerable.Range(0, buttons.childCount).Select(i => buttons.GetChild(i).name));
			Assert.Contains("label UI Root/PanelSnow/SnowNum: 7", s.Run("show"));

			// The first button opens level 2: it is stored as the chosen level and the play panel
			// names it.
			Game.Call(s, "SnowLevelButtonSprite.snowLevelBtnClk");
			Assert.Equal(2, PlayerPrefs.GetInt("MathThree_Level_Name"));
			Assert.True(Game.On("UI Root/PanelPlay"));
			Assert.Contains("label UI Root/PanelPlay/bg2/Level: 2", s.Run("show"));

			// Closing and reopening rebuilds the same three buttons, with no duplicates.
			Game.Call(s, "PanelSnow.CloseLayer");
			Game.Call(s, "PanelSnow.snowPanelShow");
			s.Run("wait 0.1");
			Assert.Equal(new[] { "2", "3", "4" }, Enumerable.Range(0, buttons.childCount).Select(i => buttons.GetChild(i).name));
		}
	}

	[Fact]
	public void MissionUnlocksByDayOrForCoinsAndPaysItsReward()
	{
		// Level 11 with MissionData set to now: mission 0 is open with its reward button, and
		// mission 1 is locked.
		using (HostSession s = Game.Map(g => { g.setLevelNum(11); PlayerPrefs.SetString("MissionData", DateTime.Now.Ticks.ToString()); }))
		{
			Game.Call(s, "PanelCookie.CookiePanelShow");
			s.Run("wait 1");
			Assert.False(Game.On("UI Root/PanelCookie/ScrollView/Mission0/Lock"));
			Assert.True(Game.On("UI Root/PanelCookie/ScrollView/Mission0/Cookie/ButtonReward"));
			Assert.True(Game.On("UI Root/PanelCookie/ScrollView/Mission1/Lock"));

			int coins = Commondata.coin_count, one = PropertyData.property_num_one;
			// Mission 0's reward is 1000 coins and one property_num_one, and a check mark shows it
			// was taken.
			Game.Call(s, "MissionGet.GetReward");
			Assert.Equal(coins + 1000, Commondata.coin_count);
			Assert.Equal(one + 1, PropertyData.property_num_one);
			Assert.True(Game.On("UI Root/PanelCookie/ScrollView/Mission0/Cookie/DuiGou"));

			// Unlocking mission 1 costs 1000, bringing coins back to the value before the reward;
			// both changes are saved in the mission record.
			Game.Call(s, "MissisonManager.BuyMission 1");
			Assert.Equal(coins, Commondata.coin_count);
			Assert.False(Game.On("UI Root/PanelCookie/ScrollView/Mission1/Lock"));
			GDEMission_dataData saved = Saved<GDEMission_dataData>(GDEItemKeys.Mission_data_Get_Mission_Reward);
			Assert.Equal(1, saved.GetMissionReward[0]);
			Assert.Equal(1, saved.MissionLockOrNot[1]);
			Game.Call(s, "PanelCookie.CLoseLayer");
			s.Run("wait 1");
			Assert.False(Game.On("UI Root/PanelCookie"));
		}
	}

	[Fact]
	public void MissionCountdownEndsThoughASecondIsSkipped()
	{
		using (HostSession s = Game.Map(g => PlayerPrefs.SetString("MissionData", DateTime.Now.Ticks.ToString())))
		{
			// Ticks / 10000000 gives seconds, so time0 is set 86397 s back, 3 s short of a full
			// day (86400 s).
			PlayerPrefs.SetString("time0", (DateTime.Now.Ticks / 10000000 - 86397).ToString());
			Game.Call(s, "PanelCookie.CookiePanelShow");
			s.Run("wait 0.5");
			Assert.Equal(1, GameData.MissionLockOrNot[0]);
			// Sleeping 4 s in real time while no frames run moves the clock past the end, so the
			// countdown must finish without ever seeing its last second. time0 then resets to "0",
			// the flag drops from 1 to 0, and the label shows no negative time.
			System.Threading.Thread.Sleep(4000);
			s.Run("wait 2");
			Assert.Equal("0", PlayerPrefs.GetString("time0"));
			Assert.Equal(0, GameData.MissionLockOrNot[0]);
			Assert.DoesNotContain("-", Game.Label("PanelCookie/ScrollView/Mission0/Cookie/time"));
		}
	}

	[Fact]
	public void GiftPanelOpensOneOfferAndCloses()
	{
		using (HostSession s = Game.Map())
		{
			Game.Call(s, "PanelGift.GiftPanelShow");
			Assert.True(Game.On("UI Root/PanelGift"));
			// Exactly one of the three offers is shown.
			Assert.Equal(1, new[] { "Gift0", "Gift1", "Gift2" }.Count(g => Game.On("UI Root/PanelGift/" + g)));
			Game.Call(s, "PanelGift.buyBtn");
			Game.Call(s, "PanelGift.CLoseLayer");
			Assert.False(Game.On("UI Root/PanelGift"));
		}
	}

	[Fact]
	public void RewardedVideoGives200Coins()
	{
		using (HostSession s = Game.Map())
		{
			Assert.True(Game.On("UI Root/DownPanel/ButtonVideo"));
			Game.Call(s, "PanelManager.ShowPanelAds");
			int coins = Commondata.coin_count;
			// The rewarded video adds 200 coins and shows the thanks panel, which is gone after 2
			// s with GameData.isPanelOpen cleared.
			Game.Call(s, "PanelManager.playVideo");
			s.Run("wait 0.5");
			Assert.Equal(coins + 200, Commondata.coin_count);
			Assert.True(Game.On("UI Root/PanelAdsThanks"));
			s.Run("wait 2");
			Assert.False(Game.On("UI Root/PanelAdsThanks"));
			Assert.False(GameData.isPanelOpen);
		}
	}

	[Fact]
	public void RatingOpensTheStoreLinkAndSavesIsRated()
	{
		using (HostSession s = Game.Map())
		{
			Game.Call(s, "PanelManager.OpenRatePanel");
			Assert.True(Game.On("UI Root/PanelRate"));
			// Rating writes the store link to the log and saves isRated in the global record.
			Game.Call(s, "PanelManager.StartRate");
			Assert.Contains(Player.Log, l => l.Contains(GameData.googleShareUrl));
			Assert.True(Saved<GDEglobal_dataData>(GDEItemKeys.global_data_global_item).isRated);
		}
	}

	[Fact]
	public void SpinSnowAndCookieHintsShowOnce()
	{
		string[] open = { "PanelLucky.luckyPanelShow", "PanelSnowMission.SnowPanelShow", "PanelCookie.CookiePanelShow" };
		string[] bg = { "bgspin", "bgsnow", "bgcookie" };
		int[] level = { 5, 8, 11 };
		// DayIsLucky 2 starts with today's spins used up, so the spin hint's reset of it to 0 can
		// be seen.
		using (HostSession s = Game.Map(g => PlayerPrefs.SetInt("DayIsLucky", 2)))
		{
			for (int i = 0; i < 3; i++)
			{
				// Levels 5, 8 and 11 bring the spin, snow and cookie hints in turn; each level is
				// entered twice.
				GameDataManager.Instance.setLevelNumber(level[i]);
				for (int visit = 0; visit < 2; visit++)
				{
					Game.Call(s, "PanelManager.backLoadingScene");
					Game.Enter(s);
					s.Run("wait 1.5");
					// The hint background shows on the first visit only.
					Assert.Equal(visit == 0, Game.On("UI Root/GuideLayer/" + bg[i]));
					if (visit == 0)
					{
						Assert.Equal(GuideTypeData.guideselectl_label[i], GameObject.Find("UI Root/GuideLayer/Panel/SpriteLabelBg/Label").GetComponent<UILabel>().text);
						if (i == 0)
						{
							// The spin hint resets DayIsLucky to 0, giving a free spin again.
							Assert.Equal(0, PlayerPrefs.GetInt("DayIsLucky"));
						}
						// Opening the hinted panel dismisses the guide layer; the three seen-flags
						// are saved in the guide record at the end.
						Game.Call(s, open[i]);
						s.Run("wait 1.5");
						Assert.False(Game.On("UI Root/GuideLayer"));
					}
				}
			}
			GDEGuide_DataData saved = Saved<GDEGuide_DataData>(GDEItemKeys.Guide_Data_GuideDatas);
			Assert.True(saved.guide_select_spin && saved.guide_select_snow && saved.guide_select_cookit);
		}
	}

	[Fact]
	public void BackAndEscapeLeaveTheMapForTheStart()
	{
		using (HostSession s = Game.Map())
		{
			Game.Call(s, "PanelManager.OpenRatePanel");
			// The first Escape only closes the rate panel; the second leaves the map for
			// StartPage.
			s.Run("key Escape");
			Assert.False(Game.On("UI Root/PanelRate"));
			Assert.Equal("map", Player.ActiveScene);
			s.Run("key Escape");
			s.Run("wait 3");
			Assert.Equal("StartPage", Player.ActiveScene);

			Game.Call(s, "StartPage.startButtonClick");
			// Start, then room play, reaches the map, from which the down panel's back button
			// loads LoadScene.
			Game.Call(s, "MainButton.RoomPlayButton");
			s.Run("wait 2");
			Game.Call(s, "DownPanelManager.backLoadingScene");
			s.Run("wait 0.5");
			Assert.Equal("LoadScene", Player.ActiveScene);
		}
	}
}
