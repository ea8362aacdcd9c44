using System;
using System.Collections.Generic;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using GameDataEditor;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level to its end (jobs 33-36): from the map onto the board through the host, then
/// pause, continue, win and lose; and the win and lose rules of the goal kinds the shipped levels
/// use (colour pieces, random monsters, the move limit).
/// </summary>
public class WinLoseTests
{
	readonly string folder = StartTests.TempFolder();

	static GameManager Gm { get { return JMFUtils.gm; } }
	static WinningConditions Wc { get { return JMFUtils.wc; } }

	/// <summary>Boots (with <paramref name="before"/> setting the saved state), goes to the map and plays that level.</summary>
	HostSession Play(int level, Action<GameDataManager> before = null)
	{
		HostSession s = new HostSession(folder, 1);
		s.Boot();
		Reach(level);
		GameDataManager.Instance.setHeartNum(5);
		GameDataManager.Instance.ChangeGuideLevelgameL(99);
		before?.Invoke(GameDataManager.Instance);
		s.Run("wait 3");
		s.Run("call StartPage.startButtonClick");
		s.Run("call MainButton.RoomPlayButton");
		s.Run("wait 2");
		Assert.Equal("map", Player.ActiveScene);
		Start(s, level);
		return s;
	}

	/// <summary>The player has won the levels before this one, with 3 stars each.</summary>
	static void Reach(int level)
	{
		GameDataManager.Instance.setLevelNum(level - 1);
		if (GameDataManager.Instance.GetLevelInfoCount() < level - 1)
		{
			GameDataManager.Instance.SyncLevelData(new string('3', level - 1).ToCharArray());
		}
	}

	/// <summary>On the map: the level's button, Play, and the board once the goal panel has slid in.</summary>
	static void Start(HostSession s, int level)
	{
		HostSession.Active(typeof(ButtonSprite)).Cast<ButtonSprite>().First(b => b.thisLevelNum == level).openPlayPanel();
		s.Run("wait 1");
		Assert.Equal("", s.Run("call PanelPlay.PlayGame"));
		s.Run("wait 4");
		Assert.Equal("GameScene", Player.ActiveScene);
		Assert.Equal(GameState.GameActive, Gm.gameState);
	}

	static bool On(string path)
	{
		GameObject go = GameObject.Find(path);
		return go != null && go.activeInHierarchy;
	}

	static GDEglobal_dataData Saved()
	{
		GDEglobal_dataData data;
		Assert.True(GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.global_data_global_item, out data));
		return data;
	}

	static int Slot(int x, int y)
	{
		Board b = Gm.board[x, y];
		return b.piece != null && b.piece.pd is NormalPiece ? b.piece.slotNum : -1 - x - 100 * y;
	}

	static int Line(Func<int, int, int> at, int x, int y, int dx, int dy)
	{
		int n = 1, c = at(x, y);
		for (int i = 1; x + i * dx < Gm.boardWidth && y + i * dy < Gm.boardHeight && at(x + i * dx, y + i * dy) == c; i++) n++;
		for (int i = 1; x - i * dx >= 0 && y - i * dy >= 0 && at(x - i * dx, y - i * dy) == c; i++) n++;
		return n;
	}

	/// <summary>
	/// A swap of two plain neighbours that lines up three, of one of the wanted colours if there is
	/// one: the two cells, then the colour it lines up.
	/// </summary>
	static int[] FindSwap(params int[] wanted)
	{
		int[] best = null;
		int bestScore = 0;
		foreach (Board a in Gm.board)
		{
			foreach (Board b in new[] { a.right, a.top })
			{
				if (b == null || Slot(a.arrayRef[0], a.arrayRef[1]) < 0 || Slot(b.arrayRef[0], b.arrayRef[1]) < 0)
				{
					continue;
				}
				Func<int, int, int> at = (x, y) => x == a.arrayRef[0] && y == a.arrayRef[1] ? Slot(b.arrayRef[0], b.arrayRef[1])
					: x == b.arrayRef[0] && y == b.arrayRef[1] ? Slot(a.arrayRef[0], a.arrayRef[1]) : Slot(x, y);
				foreach (Board c in new[] { a, b })
				{
					int x = c.arrayRef[0], y = c.arrayRef[1];
					int line = Math.Max(Line(at, x, y, 1, 0), Line(at, x, y, 0, 1));
					int score = line < 3 ? 0 : line + (wanted.Contains(at(x, y)) ? 10 : 0);
					if (score > bestScore)
					{
						bestScore = score;
						best = new[] { a.arrayRef[0], a.arrayRef[1], b.arrayRef[0], b.arrayRef[1], at(x, y) };
					}
				}
			}
		}
		Assert.NotNull(best);
		return best;
	}

	/// <summary>The player's move (a swap found by <see cref="FindSwap"/>), then play until the board is still.</summary>
	static void Swap(HostSession s, int[] swap)
	{
		int moves = Gm.moves;
		Assert.Equal("", s.Run("swap " + string.Join(" ", swap.Take(4))));
		Settle(s);
		Assert.Equal(moves + 1, Gm.moves);
	}

	/// <summary>A move lining up one of the wanted colours; by default one the goals do not ask for.</summary>
	static void Move(HostSession s, params int[] wanted)
	{
		if (wanted.Length == 0)
		{
			wanted = Enumerable.Range(0, Gm.NumOfActiveType).Where(i => i >= Wc.numToGet.Length || Wc.numToGet[i] == 0).ToArray();
		}
		Swap(s, FindSwap(wanted));
	}

	static void Settle(HostSession s)
	{
		for (int i = 0; i < 40 && !Gm.isBoardStable(); i++)
		{
			s.Run("wait 0.5");
		}
		s.Run("wait 0.5");
	}

	/// <summary>Makes the last moves the level allows (cut to <paramref name="left"/>); the continue panel opens.</summary>
	static void RunOutOfMoves(HostSession s, int left = 1)
	{
		Wc.allowedMoves = Gm.moves + left;
		for (int i = 0; i < left; i++)
		{
			Move(s);
		}
		Assert.True(On("UI Root/BuyMorePanel"));
		Assert.False(Gm.canMove);
		Assert.Equal(0, Wc.noMoreType);
		Assert.Contains("label UI Root/BuyMorePanel/Title: No More Moves !", s.Run("show"));
	}

	/// <summary>The level's goals all but met, then a move that lines up a goal colour finishes them.</summary>
	static void WinWithAMove(HostSession s)
	{
		int[] goals = Enumerable.Range(0, Wc.numToGet.Length).Where(i => Wc.numToGet[i] > 0).ToArray();
		int[] swap = FindSwap(goals);
		Assert.Contains(swap[4], goals);
		foreach (int i in goals)
		{
			Gm.matchCount[i] = Wc.numToGet[i] - (i == swap[4] ? 3 : 0);
		}
		Swap(s, swap);
		Assert.True(Wc.isPlayerWon());
		s.Run("wait 3");
		Assert.True(On("UI Root/GameWinPanel"));
	}

	static int Coins { get { return Commondata.coin_count; } }

	static void NoErrors()
	{
		Assert.DoesNotContain(Player.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void PauseStopsTheLevelResumeGoesOnAndQuittingCostsALife()
	{
		using (HostSession s = Play(2))
		{
			// The shipped levels count moves; a clock shows what pausing stops.
			Wc.isTimerGame = true;
			Wc.TimeGiven = 30;
			s.Run("wait 1.1");
			Assert.Contains("label UI Root/Top/Time: 29", s.Run("show"));
			s.Run("key Escape");
			Assert.True(On("UI Root/PausePanel"));
			Assert.Equal(0f, Time.timeScale);
			s.Run("wait 5");
			Assert.Contains("label UI Root/Top/Time: 29", s.Run("show"));
			s.Run("call GameUIManager.hidePausePanel");
			Assert.False(On("UI Root/PausePanel"));
			Assert.Equal(1f, Time.timeScale);
			s.Run("wait 5");
			Assert.Contains("label UI Root/Top/Time: 24", s.Run("show"));
			Move(s);

			NotificationManager.Scheduled.Clear();
			s.Run("key Escape");
			s.Run("call GameUIManager.ExitGame");
			Assert.Equal("map", Player.ActiveScene);
			Assert.Equal(4, GameDataManager.Instance.getHeartNum());
			Assert.Equal(4, Saved().heart_num);
			Assert.NotEqual("0", GameDataManager.Instance.getHeartTime());
			Assert.Single(NotificationManager.Scheduled);
			Assert.Equal(1, Saved().level_num);
			NoErrors();
		}
	}

	[Fact]
	public void OutOfMovesContinuesForCoinsOrAVideoOrIsLost()
	{
		using (HostSession s = Play(11))
		{
			Move(s);
			int coins = Coins;
			Assert.True(coins >= 1800);
			RunOutOfMoves(s);
			s.Run("call GameUIManager.buyMoreConfirm");
			Assert.False(On("UI Root/BuyMorePanel"));
			Assert.Equal(coins - 1800, Coins);
			Assert.Equal(5, Wc.allowedMoves - Gm.moves);
			Assert.True(Gm.canMove);
			Assert.Equal(GameState.GameActive, Gm.gameState);
			Assert.Contains("label UI Root/Top/Moves: 5", s.Run("show"));
			Move(s);
			Assert.Equal(4, Wc.allowedMoves - Gm.moves);

			RunOutOfMoves(s);
			GameDataManager.Instance.addConin_Count(1000 - Coins);
			s.Run("call GameUIManager.buyMoreConfirm");
			Assert.True(On("UI Root/NoMoreCoinPanel"));
			Assert.Equal(1000, Coins);
			s.Run("call GameUIManager.playVideo");
			s.Run("wait 2");
			Assert.False(On("UI Root/BuyMorePanel"));
			Assert.Equal(5, Wc.allowedMoves - Gm.moves);
			Assert.Equal(GameState.GameActive, Gm.gameState);
			Move(s);

			RunOutOfMoves(s, 2);
			s.Run("call GameUIManager.buyMoreCanel");
			s.Run("wait 1");
			Assert.False(Wc.isPlayerWon());
			Assert.Equal(GameState.GameOver, Gm.gameState);
			Assert.True(On("UI Root/GameLosePanel"));
			Assert.Equal(4, GameDataManager.Instance.getHeartNum());
			NoErrors();
		}
	}

	[Fact]
	public void ATimerLevelRunsOutOfTimeTheSameWay()
	{
		using (HostSession s = Play(2))
		{
			// The shipped levels count moves; level 2 is given a 4 second clock.
			Wc.isTimerGame = true;
			Wc.TimeGiven = 4;
			s.Run("wait 1.1");
			Assert.Contains("label UI Root/Top/Time: 3", s.Run("show"));
			Move(s);
			s.Run("wait 3");
			Assert.True(On("UI Root/BuyMorePanel"));
			Assert.Equal(1, Wc.noMoreType);
			Assert.False(Gm.canMove);
			Assert.Contains("label UI Root/Top/Time: 0", s.Run("show"));

			s.Run("call GameUIManager.buyMoreConfirm");
			Assert.Equal(14f, Wc.TimeGiven);
			Assert.True(Gm.canMove);
			s.Run("wait 5");
			Assert.Contains("label UI Root/Top/Time: 5", s.Run("show"));
			s.Run("wait 5.5");
			Assert.True(On("UI Root/BuyMorePanel"));
			s.Run("call GameUIManager.buyMoreCanel");
			s.Run("wait 1");
			Assert.True(On("UI Root/GameLosePanel"));
			NoErrors();
		}
	}

	[Fact]
	public void WinningSavesStarsAndScoreUnlocksTheNextLevelAndPays()
	{
		using (HostSession s = Play(2, g => SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect()))
		{
			PlayerPrefs.SetInt("SnowTotalNumber", 4);
			for (int i = 0; i < 20 && !Wc.isPlayerWon(); i++)
			{
				Move(s, 2);
			}
			Assert.True(Wc.isPlayerWon());
			Assert.True(Gm.matchCount[2] >= 20);
			Assert.True(On("UI Root/TargetCompleted"));
			int coins = Coins;
			s.Run("wait 3");
			Assert.True(On("UI Root/GameWinPanel"));
			int stars = Enumerable.Range(0, 3).Count(i => Gm.gum.star_on[i].gameObject.activeSelf);
			Assert.True(stars >= 1);
			Assert.Equal(stars, Enumerable.Range(0, 3).Count(i => On("UI Root/GameWinPanel/Star" + i)));
			Assert.Equal(new List<int> { stars, (int)Gm.score, 1 }, Saved().level_infos[1]);
			Assert.Equal(2, Saved().level_num);
			Assert.Equal(4 + stars, PlayerPrefs.GetInt("SnowTotalNumber"));
			Assert.Equal(coins + 200, Coins);
			Assert.Contains("label UI Root/GameWinPanel/Coins/Num: 200", s.Run("show"));
			Assert.Contains("label UI Root/GameWinPanel/Targets/Group1/Slot0/count: " + Gm.matchCount[2] + "/20", s.Run("show"));
			Assert.Equal(4 + stars, SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.Scores[SubmitAchievement.googleLoaderBoardId[1]]);

			s.Run("call GameUIManager.GotoNextLevel");
			s.Run("wait 2");
			Assert.Equal("map", Player.ActiveScene);
			Assert.Equal(3, GameDataManager.Instance.getLevelNumber());
			Assert.True(On("UI Root/PanelPlay"));
			Assert.Contains("label UI Root/PanelPlay/bg2/Level: 3", s.Run("show"));
			NoErrors();
		}
	}

	[Fact]
	public void FirstWinsOfLevelsFiveAndTwelveGiveBoostersAndLevelTenAMission()
	{
		using (HostSession s = Play(5))
		{
			int one = PropertyData.property_num_one;
			WinWithAMove(s);
			Assert.Equal(1, PlayerPrefs.GetInt("pro_one"));
			Assert.Equal(one + 3, PropertyData.property_num_one);
			s.Run("call GameUIManager.CloseWinPanel");
			Start(s, 5);
			WinWithAMove(s);
			Assert.Equal(one + 3, PropertyData.property_num_one);
			Assert.Contains("label UI Root/GameWinPanel/Coins/Num: 50", s.Run("show"));
			Assert.Equal(2, Saved().level_infos[4][2]);

			s.Run("call GameUIManager.CloseWinPanel");
			Reach(10);
			Assert.Equal(0, GameData.MissionLockOrNot[0]);
			Start(s, 10);
			WinWithAMove(s);
			Assert.Equal(1, GameData.MissionLockOrNot[0]);

			s.Run("call GameUIManager.CloseWinPanel");
			Reach(12);
			int nine = PropertyData.property_num_nine;
			Start(s, 12);
			// The four random monsters are caught.
			Wc.randomMonsterNeed = 0;
			WinWithAMove(s);
			Assert.Equal(1, PlayerPrefs.GetInt("pro_nine"));
			Assert.Equal(nine + 3, PropertyData.property_num_nine);
			NoErrors();
		}
	}

	[Fact]
	public void LosingCostsALifeAndRetryOpensThePlayPanelAgain()
	{
		using (HostSession s = Play(3))
		{
			NotificationManager.Scheduled.Clear();
			RunOutOfMoves(s);
			s.Run("call GameUIManager.buyMoreCanel");
			s.Run("wait 1");
			Assert.True(On("UI Root/GameLosePanel"));
			Assert.Contains("label UI Root/GameLosePanel/LevelNum: 3", s.Run("show"));
			Assert.Equal(4, Saved().heart_num);
			Assert.NotEqual("0", GameDataManager.Instance.getHeartTime());
			Assert.Single(NotificationManager.Scheduled);
			Assert.Equal(2, Saved().level_num);

			s.Run("call GameUIManager.RestartGame");
			s.Run("wait 2");
			Assert.Equal("map", Player.ActiveScene);
			Assert.True(On("UI Root/PanelPlay"));
			Assert.Contains("label UI Root/PanelPlay/bg2/Level: 3", s.Run("show"));
			s.Run("call PanelPlay.PlayGame");
			s.Run("wait 4");
			Assert.Equal("GameScene", Player.ActiveScene);
			NoErrors();
		}
	}

	[Fact]
	public void EveryColourGoalMustBeMetToWin()
	{
		using (HostSession s = Play(4))
		{
			Gm.matchCount[3] = 20;
			Settle(s);
			Assert.Equal(GameState.GameActive, Gm.gameState);
			Assert.False(Wc.isPlayerWon());
			Gm.matchCount[1] = 20;
			Settle(s);
			Assert.True(Wc.isPlayerWon());
		}
	}

	[Fact]
	public void GoalsMetWithTheLastMoveWinInsteadOfAskingForMoves()
	{
		using (HostSession s = Play(2))
		{
			Wc.allowedMoves = Gm.moves + 1;
			WinWithAMove(s);
			Assert.False(On("UI Root/BuyMorePanel"));
			Assert.Equal(0, Wc.allowedMoves - Gm.moves);
		}
	}

	[Fact]
	public void RandomMonstersHoldTheWinUntilTheyAreCaught()
	{
		using (HostSession s = Play(12))
		{
			Assert.True(Wc.isRandomMonsterGame);
			Assert.Equal(new List<int> { 2, -1, 4 }, Gm.gum.typeList[1]);
			Gm.matchCount[3] = 26;
			Settle(s);
			Assert.False(Wc.isPlayerWon());
			Wc.randomMonsterNeed = 0;
			Settle(s);
			Assert.True(Wc.isPlayerWon());
		}
	}
}
