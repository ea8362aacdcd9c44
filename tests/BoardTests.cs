using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The board (jobs 25 and 26: start a level, swap and match toward the goals) and its match rules,
/// through the host's board, swap and tap commands.
/// </summary>
public class BoardTests
{
	readonly string folder = StartTests.TempFolder();

	static GameManager gm => JMFUtils.gm;

	/// <summary>
	/// Boots and opens the level's board as the play panel does (its tutorial seen before), then
	/// lets the goal panel slide in.
	/// </summary>
	HostSession Play(int level, int seed = 1)
	{
		HostSession s = new HostSession(folder, seed);
		s.Boot();
		s.Run("wait 3");
		GameDataManager.Instance.ChangeGuideLevelgameL(level - 1);
		PlayerPrefs.SetInt(ConfigData.level_name, level);
		SceneManager.LoadScene("GameScene");
		s.Run("wait 3");
		Assert.Equal(GameState.GameActive, gm.gameState);
		return s;
	}

	static string Label(string path) => GameObject.Find("UI Root/" + path).GetComponent<UILabel>().text;

	static int[,] Colours()
	{
		int[,] c = new int[gm.boardWidth, gm.boardHeight];
		foreach (Board b in gm.board)
		{
			c[b.arrayRef[0], b.arrayRef[1]] = b.piece == null ? -1 : b.piece.slotNum;
		}
		return c;
	}

	static bool Run3(int[,] c, int x, int y)
	{
		int w = c.GetLength(0), h = c.GetLength(1), k = c[x, y];
		for (int d = 0; d < 2; d++)
		{
			int dx = d == 0 ? 1 : 0, dy = 1 - dx, n = 1;
			for (int i = 1; x + i * dx < w && y + i * dy < h && c[x + i * dx, y + i * dy] == k; i++) n++;
			for (int i = 1; x - i * dx >= 0 && y - i * dy >= 0 && c[x - i * dx, y - i * dy] == k; i++) n++;
			if (n >= 3) return true;
		}
		return false;
	}

	static bool AnyMatch(int[,] c)
	{
		for (int x = 0; x < c.GetLength(0); x++)
			for (int y = 0; y < c.GetLength(1); y++)
				if (Run3(c, x, y)) return true;
		return false;
	}

	/// <summary>Neighbour swaps of the board, with whether each makes a match and of which colours.</summary>
	static IEnumerable<(int x1, int y1, int x2, int y2, bool match, int[] colours)> Swaps()
	{
		int[,] c = Colours();
		for (int x = 0; x < gm.boardWidth; x++)
			for (int y = 0; y < gm.boardHeight; y++)
				foreach ((int x2, int y2) in new[] { (x + 1, y), (x, y + 1) })
				{
					if (x2 >= gm.boardWidth || y2 >= gm.boardHeight || c[x, y] == c[x2, y2]) continue;
					(c[x, y], c[x2, y2]) = (c[x2, y2], c[x, y]);
					List<int> made = new List<int>();
					if (Run3(c, x, y)) made.Add(c[x, y]);
					if (Run3(c, x2, y2)) made.Add(c[x2, y2]);
					(c[x, y], c[x2, y2]) = (c[x2, y2], c[x, y]);
					yield return (x, y, x2, y2, made.Count > 0, made.ToArray());
				}
	}

	/// <summary>
	/// Paints the board with colours 1-3 in a pattern with no line of three (colour 0 is kept for
	/// the shapes a test draws), then the given cells.
	/// </summary>
	static void Paint(HostSession s, params (int x, int y, int colour)[] cells)
	{
		foreach (Board b in gm.board)
		{
			int x = b.arrayRef[0], y = b.arrayRef[1];
			b.reset(gm.pieceTypes[0], 1 + (x + 2 * (y % 2)) % 3);
		}
		foreach (var (x, y, colour) in cells)
		{
			gm.board[x, y].reset(gm.pieceTypes[0], colour);
		}
		s.Run("wait 0.2");
		Assert.True(gm.isBoardStable());
	}

	static void Settle(HostSession s)
	{
		for (int i = 0; i < 20 && !gm.isBoardStable(); i++) s.Run("wait 0.5");
		Assert.True(gm.isBoardStable());
	}

	[Fact]
	public void ALevelStartsFromThePlayPanelWithItsBoardGoalsAndMoves()
	{
		using (HostSession s = new HostSession(folder, 1))
		{
			s.Boot();
			s.Run("wait 3");
			s.Run("call StartPage.startButtonClick");
			s.Run("call MainButton.RoomPlayButton");
			s.Run("wait 2");
			HostSession.Active(typeof(ButtonSprite)).Cast<ButtonSprite>().First(b => b.thisLevelNum == 1).openPlayPanel();
			s.Run("wait 1");
			s.Run("call PanelPlay.PlayGame");
			s.Run("wait 0.5");
			Assert.Equal("GameScene", Player.ActiveScene);
			// Before the goal panel has slid in, nothing can be swapped.
			Assert.Equal(GameState.Preparing, gm.gameState);
			s.Run("wait 2");
			Assert.Equal(GameState.GameActive, gm.gameState);
			Assert.True(gm.canMove);

			// Level 1: a 7x7 board of four colours, 15 of colour 0 to collect in 20 moves.
			Assert.Equal(7, gm.boardWidth);
			Assert.Equal(7, gm.boardHeight);
			int[,] c = Colours();
			Assert.All(c.Cast<int>(), k => Assert.InRange(k, 0, 3));
			Assert.False(AnyMatch(c));
			Assert.True(gm.hasPossibleMove());
			Assert.Equal("20", Label("Top/Moves"));
			Assert.Equal("15", Label("Top/TargetGroup1/Slot0/count"));
			Assert.Equal("piece_0", GameObject.Find("UI Root/Top/TargetGroup1/Slot0").GetComponent<UISprite>().spriteName);
			string board = s.Run("board");
			Assert.StartsWith("board 7x7, moves left 20, score 0", board);
			Assert.Equal(9, board.Split('\n').Length);
		}
	}

	[Fact]
	public void AMatchingSwapClearsScoresRefillsAndCountsTheGoal()
	{
		using (HostSession s = Play(1))
		{
			var swap = Swaps().First(m => m.match && m.colours.Contains(0));
			Assert.Equal("", s.Run($"swap {swap.x1} {swap.y1} {swap.x2} {swap.y2}"));
			s.Run("wait 2");
			Settle(s);
			Assert.Equal(1, gm.moves);
			Assert.Equal("19", Label("Top/Moves"));
			Assert.True(gm.score >= 30);
			Assert.Equal(gm.score.ToString(), Label("Top/Score"));
			Assert.True(gm.matchCount[0] >= 3);
			Assert.Equal((15 - gm.matchCount[0]).ToString(), Label("Top/TargetGroup1/Slot0/count"));
			Assert.True(gm.gum.typeCurrentCount >= 3);
			// The cleared cells are filled again and no line of three is left.
			int[,] c = Colours();
			Assert.DoesNotContain(-1, c.Cast<int>());
			Assert.False(AnyMatch(c));
		}
	}

	[Fact]
	public void ASwapThatMatchesNothingSwapsBackAndCostsNoMove()
	{
		using (HostSession s = Play(1))
		{
			var swap = Swaps().First(m => !m.match);
			int[,] before = Colours();
			s.Run($"swap {swap.x1} {swap.y1} {swap.x2} {swap.y2}");
			s.Run("wait 1");
			Assert.Equal(before.Cast<int>(), Colours().Cast<int>());
			Assert.Equal(0, gm.moves);
			Assert.Equal("20", Label("Top/Moves"));
			Assert.Equal(0, gm.score);
			// Tapping one piece and then its neighbour swaps them as dragging does.
			var match = Swaps().First(m => m.match);
			s.Run($"tap {match.x1} {match.y1}");
			Assert.Equal(match.x1, Commondata.PieceX);
			s.Run($"tap {match.x2} {match.y2}");
			s.Run("wait 2");
			Assert.Equal(1, gm.moves);
		}
	}

	[Fact]
	public void FourInARowMakesALinePieceThatClearsItsRowWhenFired()
	{
		using (HostSession s = Play(1))
		{
			// Row 0: 0 0 _ 0 with a 0 above the gap.
			Paint(s, (0, 0, 0), (1, 0, 0), (3, 0, 0), (2, 1, 0));
			s.Run("swap 2 1 2 0");
			s.Run("wait 0.5");
			Assert.IsType<HorizontalPiece>(gm.board[2, 0].pd);
			Assert.Equal(0, gm.board[2, 0].piece.slotNum);
			Assert.Equal(3, gm.matchCount[0]);
			Settle(s);

			// Matching the line piece fires it: the whole row goes.
			Paint(s, (2, 0, 0), (4, 0, 0), (3, 1, 0));
			gm.board[2, 0].reset(gm.pieceTypes[1], 0);
			// Every piece that is in row 0 once the 0 comes down from (3,1).
			List<GamePiece> row = Enumerable.Range(0, 7).Select(x => gm.board[x, x == 3 ? 1 : 0].piece).ToList();
			s.Run("wait 0.1");
			s.Run("swap 3 1 3 0");
			s.Run("wait 2");
			Assert.All(row, p => Assert.True(p.destroyed));
			Assert.True(gm.score >= 30 + 7 * 10);
			Settle(s);
			Assert.DoesNotContain(-1, Colours().Cast<int>());

			// Four in a column makes a vertical line piece, which clears its column.
			Paint(s, (5, 2, 0), (5, 3, 0), (5, 5, 0), (4, 4, 0));
			s.Run("swap 4 4 5 4");
			s.Run("wait 0.5");
			// Made at the swapped cell (5,4), it falls into the cleared cells below; a blast fires it.
			GamePiece line = Enumerable.Range(0, 7).Select(y => gm.board[5, y].piece).First(p => p.pd is VerticalPiece);
			Settle(s);
			Assert.Equal(new[] { 5, 2 }, line.master.arrayRef);
			List<GamePiece> column = Enumerable.Range(0, 7).Select(y => gm.board[5, y].piece).Where(p => p != line).ToList();
			gm.destroyInTime(line.master, 0, 10);
			s.Run("wait 1");
			Assert.True(line.destroyed);
			Assert.All(column, p => Assert.True(p.destroyed));
		}
	}

	[Fact]
	public void WithNoPossibleMoveTheBoardReshuffles()
	{
		using (HostSession s = Play(1))
		{
			// Four colours laid so that no swap makes a line of three.
			foreach (Board b in gm.board)
			{
				b.reset(gm.pieceTypes[0], (b.arrayRef[0] + 2 * (b.arrayRef[1] % 2)) % 4);
			}
			Assert.False(gm.hasPossibleMove());
			int[] counts = Colours().Cast<int>().GroupBy(k => k).OrderBy(g => g.Key).Select(g => g.Count()).ToArray();
			s.Run("wait 0.2");
			Assert.True(GameObject.Find("UI Root/ResetBoard/Title").activeSelf);
			s.Run("wait 2");
			Settle(s);
			Assert.True(gm.hasPossibleMove());
			int[,] c = Colours();
			Assert.False(AnyMatch(c));
			Assert.Equal(counts, c.Cast<int>().GroupBy(k => k).OrderBy(g => g.Key).Select(g => g.Count()).ToArray());
			Assert.Equal(0, gm.moves);
		}
	}

	[Fact]
	public void LinesOfThreeClearJustThoseCellsAcrossOrDown()
	{
		using (HostSession s = Play(1))
		{
			// Across: 0 0 _ with a 0 below the gap.
			Paint(s, (0, 3, 0), (1, 3, 0), (2, 2, 0));
			List<GamePiece> line = new[] { (0, 3), (1, 3) }.Select(p => gm.board[p.Item1, p.Item2].piece).ToList();
			GamePiece beside = gm.board[3, 3].piece;
			s.Run("swap 2 2 2 3");
			s.Run("wait 0.4");
			Assert.All(line, p => Assert.True(p.destroyed));
			Assert.False(beside.destroyed);
			Assert.Equal(3, gm.matchCount[0]);
			Assert.Equal(30, gm.score);
			Settle(s);

			// Down: a column of three, the third brought in from the side.
			Paint(s, (4, 0, 0), (4, 1, 0), (3, 2, 0));
			s.Run("swap 3 2 4 2");
			s.Run("wait 0.4");
			Assert.True(gm.matchCount[0] >= 6);
			Assert.DoesNotContain(gm.pieceTypes.Skip(1), k => gm.board.Cast<Board>().Any(b => b.pd == k));
		}
	}

	[Fact]
	public void LAndTShapesMakeABomb()
	{
		using (HostSession s = Play(1))
		{
			// L: 0 0 _ 0 on row 0 and 0 0 above the gap; the corner comes in from the right.
			Paint(s, (0, 0, 0), (1, 0, 0), (3, 0, 0), (2, 1, 0), (2, 2, 0));
			s.Run("swap 3 0 2 0");
			s.Run("wait 0.5");
			Assert.IsType<BombPiece>(gm.board[2, 0].pd);
			Assert.Equal(4, gm.matchCount[0]);
			Settle(s);

			// T: 0 _ 0 on row 2, 0 0 below the gap, the centre comes in from above.
			Paint(s, (0, 2, 0), (2, 2, 0), (1, 1, 0), (1, 0, 0), (1, 3, 0));
			s.Run("swap 1 3 1 2");
			s.Run("wait 0.5");
			Settle(s);
			// The bomb made at the centre has fallen into the cleared stem.
			Assert.IsType<BombPiece>(gm.board[1, 0].pd);
		}
	}

	[Fact]
	public void ClearedCellsFillFromAboveAndNewLinesClearAsACascade()
	{
		using (HostSession s = Play(1))
		{
			// Row 0 clears (0 0 _ 0 above); columns 0-2 fall one cell and bring
			// 2 2 beside the 2 at (3,1): a second line of the same swap.
			Paint(s, (0, 0, 0), (1, 0, 0), (2, 1, 0), (1, 2, 2), (2, 2, 2), (3, 1, 2));
			GamePiece fallen = gm.board[1, 2].piece;
			s.Run("swap 2 1 2 0");
			s.Run("wait 3");
			Settle(s);
			Assert.True(fallen.destroyed);
			Assert.Equal(1, gm.moves);
			Assert.Equal(3, gm.matchCount[0]);
			Assert.True(gm.matchCount[2] >= 3);
			// The second line scores double.
			Assert.True(gm.score >= 30 + 60);
			Assert.DoesNotContain(-1, Colours().Cast<int>());
		}
	}
}
