using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Special pieces, blockers and boosters on the board, through the host's swap and
/// tap commands. The extra levels: 14 balloons, 17 countdown bombs, 30 the bear and the boss,
/// 39 a snow monster, 50 walls, 51 a timer.
/// </summary>
public class SpecialsTests
{
	static GameManager gm => Game.Gm;
	static WinningConditions wc => Game.Wc;

	/// <summary>Level 1 with its goal (15 of colour 0) out of reach, so the blasts do not end it.</summary>
	static HostSession Level1()
	{
		HostSession s = Game.Board(1);
		wc.numToGet[0] = 999;
		return s;
	}

	static List<GamePiece> Pieces(System.Func<Board, bool> where) =>
		gm.board.Cast<Board>().Where(b => b.piece != null && where(b)).Select(b => b.piece).ToList();

	static string Countdown(GamePiece gp) => gp.thisPiece.transform.Find("CountDownText").GetComponent<TextMesh>().text;

	/// <summary>A move: a 0 brought down from row y + 1 lines up with the 0s painted beside it on row y.</summary>
	static void AMove(HostSession s, int y)
	{
		Game.Paint(s, (0, y, 0), (1, y + 1, 0), (2, y, 0));
		s.Run($"swap 1 {y + 1} 1 {y}");
		Game.Settle(s);
	}

	[Fact]
	public void AnLOrTMatchMakesABombThatClearsAroundItTwice()
	{
		using (HostSession s = Level1())
		{
			// L: 0 0 _ 0 on row 0 and 0 0 above the gap; the corner comes in from the right.
			Game.Paint(s, (0, 0, 0), (1, 0, 0), (3, 0, 0), (2, 1, 0), (2, 2, 0));
			s.Run("swap 3 0 2 0");
			s.Run("wait 0.5");
			Assert.IsType<BombPiece>(gm.board[2, 0].pd);
			Assert.Equal(4, gm.matchCount[0]);
			Game.Settle(s);

			// T: 0 _ 0 on row 2, 0 0 below the gap, the centre comes in from above.
			Game.Paint(s, (0, 2, 0), (2, 2, 0), (1, 1, 0), (1, 0, 0), (1, 3, 0));
			s.Run("swap 1 3 1 2");
			s.Run("wait 0.5");
			Game.Settle(s);
			// The bomb made at the centre has fallen into the cleared stem.
			Assert.IsType<BombPiece>(gm.board[1, 0].pd);

			// The bomb atop a column of its colour: 0 0 _ B up column 2 with a 0 beside the gap.
			Game.Paint(s, (2, 0, 0), (2, 1, 0), (3, 2, 0));
			gm.board[2, 3].reset(gm.pieceTypes[3], 0);
			GamePiece bomb = gm.board[2, 3].piece;
			List<GamePiece> ring = Pieces(b => Mathf.Max(Mathf.Abs(b.arrayRef[0] - 2), Mathf.Abs(b.arrayRef[1] - 3)) == 1);
			int need = wc.SpecialBoomNeed;
			s.Run("wait 0.1");
			s.Run("swap 3 2 2 2");
			s.Run("wait 0.2");
			// Nothing falls before the first blast: the line piece made under the bomb goes in it.
			GamePiece line = gm.board[2, 2].piece;
			Assert.IsType<VerticalPiece>(line.pd);
			s.Run("wait 0.4");
			Assert.True(line.destroyed);
			Assert.All(ring, p => Assert.True(p.destroyed));
			Assert.False(bomb.destroyed);
			Assert.Equal(need - 1, wc.SpecialBoomNeed);
			s.Run("wait 1");
			// It has fallen into the cleared cells; 2 s after the first blast it goes off there again.
			int[] at = bomb.master.arrayRef;
			List<GamePiece> second = Pieces(b => b.piece != bomb && Mathf.Max(Mathf.Abs(b.arrayRef[0] - at[0]), Mathf.Abs(b.arrayRef[1] - at[1])) == 1);
			Assert.NotEmpty(second);
			s.Run("wait 1");
			Assert.All(second, p => Assert.True(p.destroyed));
			Assert.True(bomb.destroyed);
			Game.Settle(s);
			Assert.Equal(0, BombPiece.bombPieceNum);
			Assert.DoesNotContain(gm.board.Cast<Board>(), b => b.piece == null);
		}
	}

	[Fact]
	public void ABombSwappedWithALinePieceOrABombClearsLinesOrABigArea()
	{
		using (HostSession s = Level1())
		{
			// Bomb + line: rows 2-4 and columns 3-5 around the line piece's cell.
			Game.Paint(s);
			gm.board[3, 3].reset(gm.pieceTypes[3], 0);
			gm.board[4, 3].reset(gm.pieceTypes[1], 0);
			List<GamePiece> cross = Pieces(b => b.arrayRef[1] >= 2 && b.arrayRef[1] <= 4 || b.arrayRef[0] >= 3 && b.arrayRef[0] <= 5);
			GamePiece outside = gm.board[0, 0].piece;
			Game.Settle(s);
			s.Run("swap 3 3 4 3");
			s.Run("wait 2");
			Assert.All(cross, p => Assert.True(p.destroyed));
			Assert.False(outside.destroyed);
			Assert.Equal(1, gm.moves);
			Game.Settle(s);

			// Bomb + bomb: two blasts of radius 2, then two more where the bombs are 2 s later.
			Game.Paint(s);
			gm.board[1, 1].reset(gm.pieceTypes[3], 0);
			gm.board[2, 1].reset(gm.pieceTypes[3], 0);
			GamePiece a = gm.board[1, 1].piece, b2 = gm.board[2, 1].piece;
			List<GamePiece> area = Pieces(b => b.arrayRef[0] <= 4 && b.arrayRef[1] <= 3 && b.pd is NormalPiece);
			int need = wc.SpecialBoomNeed;
			Game.Settle(s);
			s.Run("swap 1 1 2 1");
			s.Run("wait 1");
			Assert.All(area, p => Assert.True(p.destroyed));
			Assert.False(a.destroyed || b2.destroyed);
			Assert.Equal(need - 2, wc.SpecialBoomNeed);
			s.Run("wait 2");
			Assert.True(a.destroyed && b2.destroyed);
			Game.Settle(s);
			Assert.Equal(2, gm.moves);
			Assert.Equal(0, BombPiece.bombPieceNum);
		}
	}

	[Fact]
	public void BalloonsCountDownAndGiveMovesCountdownBombsGoOffAndCoinsDropAtTheEnd()
	{
		using (HostSession s = Game.Board(14))
		{
			List<GamePiece> balloons = Pieces(b => b.pd is BalloonPiece);
			Assert.Equal(3, balloons.Count);
			Assert.All(balloons, p => Assert.Equal("10", Countdown(p)));
			AMove(s, 0);
			Assert.All(balloons, p => Assert.Equal("9", Countdown(p)));
			Assert.Equal("29", Game.Label("Top/Moves"));

			// A balloon cleared gives 5 moves; one whose count runs out flies away and gives none.
			gm.destroyInTime(balloons[0].master, 0, 10);
			s.Run("wait 0.5");
			Assert.True(balloons[0].destroyed);
			Assert.Equal(35, wc.allowedMoves);
			Assert.Equal("34", Game.Label("Top/Moves"));
			balloons[1].thisPiece.transform.Find("CountDownText").GetComponent<TextMesh>().text = "1";
			AMove(s, 0);
			s.Run("wait 2.5");
			Assert.True(balloons[1].destroyed);
			Assert.Equal(35, wc.allowedMoves);
		}
		using (HostSession s = Game.Board(17))
		{
			List<GamePiece> bombs = Pieces(b => b.pd is CountDownBoom);
			Assert.Equal(2, bombs.Count);
			Assert.Equal("10", Countdown(bombs[0]));
			// Matched in time, it is defused; at 0 it goes off and the level stops.
			gm.destroyInTime(bombs[0].master, 0, 10);
			s.Run("wait 0.5");
			Assert.True(bombs[0].destroyed);
			Assert.NotNull(GameObject.Find("Effect_COUNTDOWNMATCH(Clone)"));
			bombs[1].thisPiece.transform.Find("CountDownText").GetComponent<TextMesh>().text = "1";
			AMove(s, 0);
			s.Run("wait 3");
			Assert.True(GameObject.Find("UI Root/BuyMorePanel").activeSelf);
			Assert.Equal("The timeboom is triggered!", Game.Label("BuyMorePanel/Title"));
		}
		using (HostSession s = Game.Board(14))
		{
			// The last goal pieces: the level is won and coins drop in the finale, +1 coin each.
			gm.matchCount[2] = 30;
			gm.matchCount[5] = 29;
			Game.Paint(s, (0, 0, 5), (1, 1, 5), (2, 0, 5));
			int coins = Commondata.coin_count, fromCoins = 0;
			s.Run("swap 1 1 1 0");
			for (int i = 0; i < 600 && gm.gameState != GameState.GameOver; i++)
			{
				s.Run("wait 0.02");
				if (gm.gameState == GameState.GameFinalizing) fromCoins = Commondata.coin_count - coins;
			}
			Assert.True(wc.isPlayerWon());
			Assert.True(fromCoins > 0);
		}
	}

	[Fact]
	public void SnowMonstersWallsAndTheBearStandInTheWay()
	{
		using (HostSession s = Game.Board(39))
		{
			// Six snow cells, one monster (layer 1); a match beside the snow takes its front off.
			Assert.IsType<SnowMonsterPanel>(gm.board[4, 0].pnd);
			Assert.Null(gm.board[4, 1].piece);
			Assert.Equal(6, wc.snowMonsterBlood[1]);
			Game.Paint(s, (3, 2, 0), (4, 2, 0), (5, 3, 0));
			s.Run("swap 5 3 5 2");
			Game.Settle(s);
			Assert.Equal(3, wc.snowMonsterBlood[1]);
			Assert.False(gm.board[4, 1].panel.frontPanel.activeSelf);
			Assert.True(gm.board[4, 0].panel.frontPanel.activeSelf);
			// All its snow gone: the monster is free and wins.
			foreach (int x in new[] { 3, 4, 5 }) gm.destroyInTime(gm.board[x, 0], 0, 10);
			s.Run("wait 2");
			Assert.Equal("The monster won", Game.Label("BuyMorePanel/Title"));
		}
		using (HostSession s = Game.Board(50))
		{
			// Seven walls: between columns 3 and 4 on rows 3-5, over (0,4), (1,4), (7,4) and (8,4).
			Assert.Equal(7, Player.Objects.Count(o => o.name.StartsWith("Wall_0")));
			// No swap across a wall.
			GamePiece left = gm.board[3, 4].piece, right = gm.board[4, 4].piece;
			s.Run("swap 3 4 4 4");
			s.Run("wait 1");
			Assert.Same(left, gm.board[3, 4].piece);
			Assert.Same(right, gm.board[4, 4].piece);
			Assert.Equal(0, gm.moves);
			// A wall over (1,4): nothing falls through it; the cell takes a piece from (0,5) or (2,5).
			GamePiece above = gm.board[1, 5].piece;
			GamePiece[] beside = { gm.board[0, 5].piece, gm.board[2, 5].piece };
			gm.destroyInTime(gm.board[1, 4], 0, 10);
			s.Run("wait 1");
			Assert.Contains(gm.board[1, 4].piece, beside);
			Assert.Same(above, gm.board[1, 5].piece);
		}
		using (HostSession s = Game.Board(30))
		{
			// The bear's panel shows instead of the girl's, with its attack countdown.
			Assert.False(Game.On("UI Root/GirlAnimationPanel"));
			Assert.True(Game.On("UI Root/BearAnimationPanel/AttackLeft"));
			// The bear attacks every 4 moves: a plain cell becomes a block.
			Assert.Equal("4", gm.gum.attack_left_Label.text);
			Assert.Equal("60/60", Game.Label("BossPanel/BloodBar/Label"));
			for (int i = 0; i < 3; i++) AMove(s, 2 * i);
			Assert.Equal("1", gm.gum.attack_left_Label.text);
			Assert.DoesNotContain(gm.board.Cast<Board>(), b => b.pnd is BlockPanel);
			AMove(s, 0);
			Assert.Equal("4", gm.gum.attack_left_Label.text);
			// The attack flies over to a cell.
			for (int i = 0; i < 30 && !gm.board.Cast<Board>().Any(b => b.pnd is BlockPanel); i++) s.Run("wait 1");
			Assert.Single(gm.board.Cast<Board>(), b => b.pnd is BlockPanel);
			// Every piece cleared hurts the boss.
			Assert.True(int.Parse(Game.Label("BossPanel/BloodBar/Label").Split('/')[0]) <= 60 - 12);
		}
	}

	[Fact]
	public void EachBoosterWorksOnTheBoardAndOneIsBoughtForCoinsWhenNoneIsLeft()
	{
		using (HostSession s = Level1())
		{
			GameDataManager data = GameDataManager.Instance;
			data.addPropertyNumRef(1 - PropertyData.property_num_ref);
			data.addPropertyNumOne(1 - PropertyData.property_num_one);
			data.addPropertyNumNine(1 - PropertyData.property_num_nine);
			data.addPropertyNumH(1 - PropertyData.property_num_h);
			data.addPropertyNumV(1 - PropertyData.property_num_v);
			data.addConin_Count(1000 - Commondata.coin_count);

			// Reshuffle: fires on the press; the same pieces lie elsewhere.
			List<GamePiece> before = gm.board.Cast<Board>().Select(b => b.piece).ToList();
			s.Run("tap property_ref");
			List<GamePiece> after = gm.board.Cast<Board>().Select(b => b.piece).ToList();
			Assert.Equal(0, PropertyData.property_num_ref);
			Assert.NotEqual(before, after);
			Assert.Equal(before.OrderBy(p => p.GetHashCode()), after.OrderBy(p => p.GetHashCode()));
			Game.Settle(s);

			// One cell, then 3x3, a row and a column: press the booster, let go over a cell.
			(string name, int x, int y, System.Func<Board, bool> hit)[] uses =
			{
				("property_one", 3, 3, b => b.arrayRef[0] == 3 && b.arrayRef[1] == 3),
				("property_nine", 3, 3, b => Mathf.Abs(b.arrayRef[0] - 3) <= 1 && Mathf.Abs(b.arrayRef[1] - 3) <= 1),
				("property_h", 2, 4, b => b.arrayRef[1] == 4),
				("property_v", 5, 2, b => b.arrayRef[0] == 5),
			};
			foreach (var use in uses)
			{
				Game.Paint(s);
				List<GamePiece> target = Pieces(use.hit);
				GamePiece other = gm.board[use.x == 5 ? 0 : 6, use.y == 4 ? 0 : 6].piece;
				s.Run("tap " + use.name);
				s.Run($"tap {use.x} {use.y}");
				s.Run("wait 3");
				Game.Settle(s);
				Assert.All(target, p => Assert.True(p.destroyed));
				if (use.name != "property_v") Assert.False(other.destroyed);
				Assert.True(gm.canSwap);
			}
			Assert.Equal(0, PropertyData.property_num_one + PropertyData.property_num_nine + PropertyData.property_num_h + PropertyData.property_num_v);
			Assert.Equal(0, gm.moves);

			// None left: the press buys one for 750 coins, the next press uses it.
			s.Run("tap property_one");
			Assert.Equal(250, Commondata.coin_count);
			Assert.Equal(1, PropertyData.property_num_one);
			Game.Paint(s);
			GamePiece piece = gm.board[1, 1].piece;
			s.Run("tap property_one");
			s.Run("tap 1 1");
			s.Run("wait 1");
			Assert.True(piece.destroyed);
			Assert.Equal(0, PropertyData.property_num_one);
			// Too few coins: nothing is bought.
			s.Run("tap property_h");
			Assert.Equal(250, Commondata.coin_count);
			Assert.Equal(0, PropertyData.property_num_h);

			// Let go between two cells of a row: one hammer, on the left one.
			data.addPropertyNumOne(2);
			Game.Paint(s);
			GamePiece left = gm.board[3, 3].piece, right = gm.board[4, 3].piece;
			s.Run("tap property_one");
			Vector3 between = Camera.main.WorldToScreenPoint((gm.board[3, 3].position + gm.board[4, 3].position) / 2);
			InputFeed.MouseMove(between);
			InputFeed.MouseUp(between);
			s.Run("wait 1");
			Assert.Equal(1, PropertyData.property_num_one);
			Assert.True(left.destroyed && !right.destroyed);
			// The spent effects are pruned from the booster's list every 5 s.
			s.Run("wait 8");
			object fx = typeof(PropertyControl).GetField("onScreenParticles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object.FindObjectOfType<PropertyControl>());
			Assert.DoesNotContain((List<GameObject>)fx, o => o == null);
		}
	}
}
