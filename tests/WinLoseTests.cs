/*
 * Plays levels through the host to their end and checks the panels, the saved data, coins, lives
 * and leaderboards. Saved reads the saved global data item. Move makes a move that lines up chosen
 * colours, by default ones no goal needs, so ordinary moves never finish a level by accident.
 * RunOutOfMoves and WinWithAMove force the two endings by editing allowedMoves or matchCount just
 * before the last move. ALifeLost checks the state a lost life leaves; callers clear the
 * notification list first so its single-entry check holds.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using GameDataEditor;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level to its end: from the map onto the board through the host, then
/// pause, continue, win and lose; and the win and lose rules of the goal kinds the shipped levels
/// use (colour pieces, random monsters, the move limit).
/// </summary>
public class WinLoseTests
{
	static GameManager Gm => Game.Gm;
	static WinningConditions Wc => Game.Wc;

	static GDEglobal_dataData Saved()
	{
		GDEglobal_dataData data;
		// The test fails if the global data item is missing, rather than getting null back.
		Assert.True(GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.global_data_global_item, out data));
		return data;
	}

	/// <summary>A move lining up one of the wanted colours; by default one the goals do not ask for.</summary>
	static void Move(HostSession s, params int[] wanted)
	{
		if (wanted.Length == 0)
		{
			// Defaults to every active colour with no target, either past the end of numToGet or
			// set to 0. With six active types and numToGet {0, 0, 20}, wanted is {0, 1, 3, 4, 5}.
			wanted = Enumerable.Range(0, Gm.NumOfActiveType).Where(i => i >= Wc.numToGet.Length || Wc.numToGet[i] == 0).ToArray();
		}
		Game.Move(s, Game.Best(wanted));
	}

	/// <summary>Makes the last moves the level allows (cut to <paramref name="left"/>); the continue panel opens.</summary>
	static void RunOutOfMoves(HostSession s, int left = 1)
	{
		// This leaves exactly `left` moves. With 5 moves made and left 2, allowedMoves becomes 7.
		// noMoreType 0 marks running out of moves, and 1 marks running out of time.
		Wc.allowedMoves = Gm.moves + left;
		for (int i = 0; i < left; i++)
		{
			Move(s);
		}
		Assert.True(Game.On("UI Root/BuyMorePanel"));
		Assert.False(Gm.canMove);
		Assert.Equal(0, Wc.noMoreType);
		Assert.Contains("label UI Root/BuyMorePanel/Title: No More Moves !", s.Run("show"));
	}

	/// <summary>The level's goals all but met, then a move that lines up a goal colour finishes them.</summary>
	static void WinWithAMove(HostSession s)
	{
		// These are the colours with a target above 0.
		int[] goals = Enumerable.Range(0, Wc.numToGet.Length).Where(i => Wc.numToGet[i] > 0).ToArray();
		Game.Swap swap = Game.Best(goals);
		Assert.Contains(goals, swap.Lines);
		// The first goal colour the chosen swap lines up.
		int lined = goals.First(swap.Lines);
		foreach (int i in goals)
		{
			// Every goal is set to its target except the lined-up colour, which is left 3 short so
			// the swap's three-in-a-row completes it. A target of 20 becomes 17.
			Gm.matchCount[i] = Wc.numToGet[i] - (i == lined ? 3 : 0);
		}
		Game.Move(s, swap);
		Assert.True(Wc.isPlayerWon());
		// The win panel comes once the finale and any reward panel are over.
		for (int w = 0; w < 20 && !Game.On("UI Root/GameWinPanel"); w++) s.Run("wait 0.5");
		Assert.True(Game.On("UI Root/GameWinPanel"));
	}

	static int Coins { get { return Commondata.coin_count; } }

	/// <summary>A life is lost: one fewer saved, its refill time running and the "life full" reminder scheduled.</summary>
	static void ALifeLost()
	{
		// The player is down to four lives, both in memory and in the saved data. The refill time
		// must not be "0", and exactly one reminder must be scheduled.
		Assert.Equal(4, GameDataManager.Instance.getHeartNum());
		Assert.Equal(4, Saved().heart_num);
		Assert.NotEqual("0", GameDataManager.Instance.getHeartTime());
		Assert.Single(NotificationManager.Scheduled);
	}

	[Fact]
	public void PauseStopsTheLevelResumeGoesOnAndQuittingCostsALife()
	{
		using (HostSession s = Game.Play(2))
		{
			// The shipped levels count moves; a clock shows what pausing stops.
			Wc.isTimerGame = true;
			// After 1.1 s a 30 s clock shows 29. Pausing sets timeScale to 0, so 29 still shows
			// after 5 s. Resuming and waiting 5 s then shows 24.
			Wc.TimeGiven = 30;
			s.Run("wait 1.1");
			Assert.Contains("label UI Root/Top/Time: 29", s.Run("show"));
			s.Run("key Escape");
			Assert.True(Game.On("UI Root/PausePanel"));
			Assert.Equal(0f, Time.timeScale);
			s.Run("wait 5");
			Assert.Contains("label UI Root/Top/Time: 29", s.Run("show"));
			// No swap is taken while paused.
			int[,] board = Game.Colours();
			// This sends the best swap as a host command while paused, and it must change neither
			// the move count nor the colours.
			s.Run(Game.Best().ToString());
			s.Run("call GameUIManager.hidePausePanel");
			Assert.False(Game.On("UI Root/PausePanel"));
			Assert.Equal(1f, Time.timeScale);
			s.Run("wait 5");
			Assert.Contains("label UI Root/Top/Time: 24", s.Run("show"));
			Assert.Equal(0, Gm.moves);
			Assert.Equal(board, Game.Colours());
			Move(s);
			// Closed through the GUI controller, the pause lets go of the clock and the board too.
			s.Run("key Escape");
			// Closing through the GUI controller restores timeScale 1, hides the backdrop and
			// shows the pause button again.
			s.Run("call GEAControlr.hideAllGUI");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Game.On("UI Root/PanelBG"));
			Assert.True(Game.On("UI Root/PauseButton"));
			s.Run("call GameUIManager.hidePausePanel");
			Move(s);

			NotificationManager.Scheduled.Clear();
			s.Run("key Escape");
			// Quitting from pause goes back to the map, costs a life and saves no progress, so
			// level_num stays 1.
			s.Run("call GameUIManager.ExitGame");
			Assert.Equal("map", Player.ActiveScene);
			ALifeLost();
			Assert.Equal(1, Saved().level_num);
			Game.NoExceptions();
		}
	}

	[Fact]
	public void OutOfMovesContinuesForCoinsOrAVideoOrIsLost()
	{
		// The 1800 extra coins cover exactly one continue, which costs 1800 and gives 5 moves.
		using (HostSession s = Game.Play(11, g => g.addConin_Count(1800)))
		{
			Move(s);
			int coins = Coins;
			Assert.True(coins >= 1800);
			RunOutOfMoves(s);
			s.Run("call GameUIManager.buyMoreConfirm");
			Assert.False(Game.On("UI Root/BuyMorePanel"));
			Assert.Equal(coins - 1800, Coins);
			Assert.Equal(5, Wc.allowedMoves - Gm.moves);
			Assert.True(Gm.canMove);
			Assert.Equal(GameState.GameActive, Gm.gameState);
			Assert.Contains("label UI Root/Top/Moves: 5", s.Run("show"));
			Move(s);
			Assert.Equal(4, Wc.allowedMoves - Gm.moves);

			RunOutOfMoves(s);
			// 1000 coins is below the price, so the no-coins panel opens and nothing is charged.
			// The video then gives the same 5 moves.
			GameDataManager.Instance.addConin_Count(1000 - Coins);
			s.Run("call GameUIManager.buyMoreConfirm");
			Assert.True(Game.On("UI Root/NoMoreCoinPanel"));
			Assert.Equal(1000, Coins);
			s.Run("call GameUIManager.playVideo");
			s.Run("wait 2");
			Assert.False(Game.On("UI Root/BuyMorePanel"));
			Assert.Equal(5, Wc.allowedMoves - Gm.moves);
			Assert.Equal(GameState.GameActive, Gm.gameState);
			Move(s);

			// Two moves are left this time. Cancelling the continue loses the level and costs a
			// life.
			RunOutOfMoves(s, 2);
			s.Run("call GameUIManager.buyMoreCanel");
			s.Run("wait 1");
			Assert.False(Wc.isPlayerWon());
			Assert.Equal(GameState.GameOver, Gm.gameState);
			Assert.True(Game.On("UI Root/GameLosePanel"));
			Assert.Equal(4, GameDataManager.Instance.getHeartNum());
			Game.NoExceptions();
		}
	}

	[Fact]
	public void ATimerLevelRunsOutOfTimeTheSameWay()
	{
		using (HostSession s = Game.Play(2, g => g.addConin_Count(1800)))
		{
			// The shipped levels count moves; level 2 is given a 4 second clock.
			Wc.isTimerGame = true;
			// After 1.1 s a 4 s clock shows 3, and it reaches 0 during the move and the 3 s wait,
			// opening the panel with noMoreType 1.
			Wc.TimeGiven = 4;
			s.Run("wait 1.1");
			Assert.Contains("label UI Root/Top/Time: 3", s.Run("show"));
			Move(s);
			s.Run("wait 3");
			Assert.True(Game.On("UI Root/BuyMorePanel"));
			Assert.Equal(1, Wc.noMoreType);
			Assert.False(Gm.canMove);
			Assert.Contains("label UI Root/Top/Time: 0", s.Run("show"));

			s.Run("call GameUIManager.buyMoreConfirm");
			// A paid continue adds 10 s: 4 + 10 = 14. The clock then shows 5 after 5 s and runs
			// out again within 5.5 s more.
			Assert.Equal(14f, Wc.TimeGiven);
			Assert.True(Gm.canMove);
			s.Run("wait 5");
			Assert.Contains("label UI Root/Top/Time: 5", s.Run("show"));
			s.Run("wait 5.5");
			Assert.True(Game.On("UI Root/BuyMorePanel"));
			s.Run("call GameUIManager.buyMoreCanel");
			s.Run("wait 1");
			Assert.True(Game.On("UI Root/GameLosePanel"));
			Game.NoExceptions();
		}
	}

	[Fact]
	public void WinningSavesStarsAndScoreUnlocksTheNextLevelAndPays()
	{
		// Google Play is connected before the level so the win submits scores. SnowTotalNumber
		// starts at 4, so after the win it and the star leaderboard read 4 plus the stars won.
		using (HostSession s = Game.Play(2, g => SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect()))
		{
			PlayerPrefs.SetInt("SnowTotalNumber", 4);
			for (int i = 0; i < 20 && !Wc.isPlayerWon(); i++)
			{
				Move(s, 2);
			}
			Assert.True(Wc.isPlayerWon());
			Assert.True(Gm.matchCount[2] >= 20);
			Assert.True(Game.On("UI Root/TargetCompleted"));
			int coins = Coins;
			s.Run("wait 3");
			Assert.True(Game.On("UI Root/GameWinPanel"));
			int stars = Enumerable.Range(0, 3).Count(i => Gm.gum.star_on[i].gameObject.activeSelf);
			Assert.True(stars >= 1);
			Assert.Equal(stars, Enumerable.Range(0, 3).Count(i => Game.On("UI Root/GameWinPanel/Star" + i)));
			// Level 2 is stored at index 1 as stars, score and a third entry, 1 after the first
			// win. level_num becomes 2 and the win pays 200 coins.
			Assert.Equal(new List<int> { stars, (int)Gm.score, 1 }, Saved().level_infos[1]);
			Assert.Equal(2, Saved().level_num);
			Assert.Equal(4 + stars, PlayerPrefs.GetInt("SnowTotalNumber"));
			Assert.Equal(coins + 200, Coins);
			Assert.Contains("label UI Root/GameWinPanel/Coins/Num: 200", s.Run("show"));
			Assert.Contains("label UI Root/GameWinPanel/Targets/Group1/Slot0/count: " + Gm.matchCount[2] + "/20", s.Run("show"));
			Dictionary<string, long> scores = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.Scores;
			Assert.Equal(2, scores[SubmitAchievement.googleLoaderBoardId[0]]);
			Assert.Equal(4 + stars, scores[SubmitAchievement.googleLoaderBoardId[1]]);
			Game.Call(s, "ShareByFaceBook.ShareButton");
			Assert.Contains(Player.Log, l => l.StartsWith("share: ") && l.Contains("I was on 3 Stage"));

			s.Run("call GameUIManager.GotoNextLevel");
			s.Run("wait 2");
			Assert.Equal("map", Player.ActiveScene);
			Assert.Equal(3, GameDataManager.Instance.getLevelNumber());
			Assert.True(Game.On("UI Root/PanelPlay"));
			Assert.Contains("label UI Root/PanelPlay/bg2/Level: 3", s.Run("show"));

			// Level 30 with a pet taken: the bear-and-pet panel instead of the girl's; the boss's
			// death fills the star bar.
			Game.Reach(30);
			// With pet 0 taken, level 30 shows the bear-and-pet panel. Setting matchCount[0] to 57
			// lets one move win, and the win saves 3 stars.
			GameDataManager.Instance.SetCurrentPetId(0);
			Game.Start(s, 30);
			Assert.False(Game.On("UI Root/GirlAnimationPanel"));
			Assert.True(Game.On("UI Root/BearAndPetAnimationPanel/AttackLeft"));
			Gm.matchCount[0] = 57;
			Game.Move(s, Game.Best());
			for (int w = 0; w < 20 && !Game.On("UI Root/GameWinPanel"); w++) s.Run("wait 0.5");
			Assert.Equal(3, Saved().level_infos[29][0]);
			Game.NoExceptions();
		}
	}

	[Fact]
	public void FirstWinsOfLevelFiveGiveBoostersAndOfLevelTenAMission()
	{
		using (HostSession s = Game.Play(5))
		{
			// The first win of level 5 shows the one-cell booster reward, sets "pro_one" and adds
			// three of that booster. A second win adds none, pays 50 coins and raises the third
			// entry of level_infos[4] to 2.
			int one = PropertyData.property_num_one;
			WinWithAMove(s);
			Assert.Equal("property_one", Gm.gum.Panelrew.GetComponent<RewardProperty>().move_sprite.GetComponent<UISprite>().spriteName);
			Assert.Equal(1, PlayerPrefs.GetInt("pro_one"));
			Assert.Equal(one + 3, PropertyData.property_num_one);
			s.Run("call GameUIManager.CloseWinPanel");
			Game.Start(s, 5);
			WinWithAMove(s);
			Assert.Equal(one + 3, PropertyData.property_num_one);
			Assert.Contains("label UI Root/GameWinPanel/Coins/Num: 50", s.Run("show"));
			Assert.Equal(2, Saved().level_infos[4][2]);

			s.Run("call GameUIManager.CloseWinPanel");
			Game.Reach(10);
			// Level 10's first win unlocks mission 0, changing it from 0 to 1.
			Assert.Equal(0, GameData.MissionLockOrNot[0]);
			Game.Start(s, 10);
			WinWithAMove(s);
			Assert.Equal(1, GameData.MissionLockOrNot[0]);
			Game.NoExceptions();
		}
	}

	[Fact]
	public void LosingCostsALifeAndRetryOpensThePlayPanelAgain()
	{
		using (HostSession s = Game.Play(3))
		{
			NotificationManager.Scheduled.Clear();
			RunOutOfMoves(s);
			s.Run("call GameUIManager.buyMoreCanel");
			s.Run("wait 1");
			Assert.True(Game.On("UI Root/GameLosePanel"));
			Assert.Contains("label UI Root/GameLosePanel/LevelNum: 3", s.Run("show"));
			ALifeLost();
			Assert.Equal(2, Saved().level_num);

			s.Run("call GameUIManager.RestartGame");
			s.Run("wait 2");
			Assert.Equal("map", Player.ActiveScene);
			Assert.True(Game.On("UI Root/PanelPlay"));
			Assert.Contains("label UI Root/PanelPlay/bg2/Level: 3", s.Run("show"));
			s.Run("call PanelPlay.PlayGame");
			s.Run("wait 4");
			Assert.Equal("GameScene", Player.ActiveScene);
			Game.NoExceptions();
		}
	}

	[Fact]
	public void EveryColourGoalMustBeMetToWin()
	{
		using (HostSession s = Game.Play(4))
		{
			// Colour 3 alone at 20 leaves the level active. Only once colour 1 is also at 20 does
			// the win hold.
			Gm.matchCount[3] = 20;
			Game.Settle(s);
			Assert.Equal(GameState.GameActive, Gm.gameState);
			Assert.False(Wc.isPlayerWon());
			Gm.matchCount[1] = 20;
			Game.Settle(s);
			Assert.True(Wc.isPlayerWon());
		}
	}

	[Fact]
	public void GoalsMetWithTheLastMoveWinInsteadOfAskingForMoves()
	{
		using (HostSession s = Game.Play(2))
		{
			// One move is left, so meeting the goals with it must win instead of opening the
			// continue panel.
			Wc.allowedMoves = Gm.moves + 1;
			WinWithAMove(s);
			Assert.False(Game.On("UI Root/BuyMorePanel"));
			Assert.Equal(0, Wc.allowedMoves - Gm.moves);
		}
	}

	[Fact]
	public void RandomMonstersHoldTheWinUntilTheyAreCaught()
	{
		using (HostSession s = Game.Play(12))
		{
			Assert.True(Wc.isRandomMonsterGame);
			// Level 12's goal list in the HUD reads {2, -1, 4}. matchCount[3] at 26 does not win
			// while randomMonsterNeed is above 0, and setting the need to 0 lets the win through.
			Assert.Equal(new List<int> { 2, -1, 4 }, Gm.gum.typeList[1]);
			Gm.matchCount[3] = 26;
			Game.Settle(s);
			Assert.False(Wc.isPlayerWon());
			Wc.randomMonsterNeed = 0;
			Game.Settle(s);
			Assert.True(Wc.isPlayerWon());
		}
	}
}
