using System.Collections.Generic;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The board (start a level, swap and match toward the goals) and its match rules,
/// through the host's board, swap and tap commands.
/// </summary>
public class BoardTests
{
	static GameManager gm => Game.Gm;

	static bool AnyMatch(int[,] c)
	{
		for (int x = 0; x < c.GetLength(0); x++)
			for (int y = 0; y < c.GetLength(1); y++)
				if (Game.Lined(c, x, y) > 0) return true;
		return false;
	}

	[Fact]
	public void ALevelStartsFromThePlayPanelWithItsBoardGoalsAndMoves()
	{
		using (HostSession s = Game.Map())
		{
			Game.Level(1).openPlayPanel();
			s.Run("wait 1");
			Game.Call(s, "PanelPlay.PlayGame");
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
			int[,] c = Game.Colours();
			Assert.All(c.Cast<int>(), k => Assert.InRange(k, 0, 3));
			Assert.False(AnyMatch(c));
			Assert.True(gm.hasPossibleMove());
			Assert.Equal("20", Game.Label("Top/Moves"));
			Assert.Equal("15", Game.Label("Top/TargetGroup1/Slot0/count"));
			Assert.Equal("piece_0", GameObject.Find("UI Root/Top/TargetGroup1/Slot0").GetComponent<UISprite>().spriteName);
		}
	}

	[Fact]
	public void AMatchingSwapClearsScoresRefillsAndCountsTheGoal()
	{
		using (HostSession s = Game.Board(1))
		{
			Assert.Equal("", s.Run(Game.Swaps().First(m => m.Lines(0)).ToString()));
			s.Run("wait 2");
			Game.Settle(s);
			Assert.Equal(1, gm.moves);
			Assert.Equal("19", Game.Label("Top/Moves"));
			Assert.True(gm.score >= 30);
			Assert.Equal(gm.score.ToString(), Game.Label("Top/Score"));
			Assert.True(gm.matchCount[0] >= 3);
			Assert.Equal((15 - gm.matchCount[0]).ToString(), Game.Label("Top/TargetGroup1/Slot0/count"));
			Assert.True(gm.gum.typeCurrentCount >= 3);
			// The cleared cells are filled again and no line of three is left.
			int[,] c = Game.Colours();
			Assert.DoesNotContain(-1, c.Cast<int>());
			Assert.False(AnyMatch(c));
			// The score rises a little from where it shows, under an offset UI root too.
			Transform pop = gm.scorePopUp.transform;
			pop.parent.position = new Vector3(0, 2, 0);
			s.Run("wait 1");
			gm.scorePopUp.display(10);
			s.Run("wait 0.5");
			HUDPopUp shown = Object.FindObjectsOfType<HUDPopUp>().Single(h => h != gm.scorePopUp);
			Assert.InRange(shown.transform.position.y - pop.position.y, 0.01f, 0.1f);
		}
	}

	[Fact]
	public void ASwapThatMatchesNothingSwapsBackAndCostsNoMove()
	{
		using (HostSession s = Game.Board(1))
		{
			int[,] before = Game.Colours();
			s.Run(Game.Swaps().First(m => !m.Matches).ToString());
			s.Run("wait 1");
			Assert.Equal(before.Cast<int>(), Game.Colours().Cast<int>());
			Assert.Equal(0, gm.moves);
			Assert.Equal("20", Game.Label("Top/Moves"));
			Assert.Equal(0, gm.score);
			// Tapping one piece and then its neighbour swaps them as dragging does.
			Game.Swap match = Game.Swaps().First(m => m.Matches);
			s.Run($"tap {match.X1} {match.Y1}");
			Assert.Equal(match.X1, Commondata.PieceX);
			s.Run($"tap {match.X2} {match.Y2}");
			s.Run("wait 2");
			Assert.Equal(1, gm.moves);
		}
	}

	[Fact]
	public void FourInARowMakesALinePieceThatClearsItsRowWhenFired()
	{
		using (HostSession s = Game.Board(1))
		{
			// Row 0: 0 0 _ 0 with a 0 above the gap.
			Game.Paint(s, (0, 0, 0), (1, 0, 0), (3, 0, 0), (2, 1, 0));
			s.Run("swap 2 1 2 0");
			s.Run("wait 0.5");
			Assert.IsType<HorizontalPiece>(gm.board[2, 0].pd);
			Assert.Equal(0, gm.board[2, 0].piece.slotNum);
			Assert.Equal(3, gm.matchCount[0]);
			Game.Settle(s);

			// Matching the line piece fires it: the whole row goes.
			Game.Paint(s, (2, 0, 0), (4, 0, 0), (3, 1, 0));
			gm.board[2, 0].reset(gm.pieceTypes[1], 0);
			// Every piece that is in row 0 once the 0 comes down from (3,1).
			List<GamePiece> row = Enumerable.Range(0, 7).Select(x => gm.board[x, x == 3 ? 1 : 0].piece).ToList();
			s.Run("wait 0.1");
			s.Run("swap 3 1 3 0");
			s.Run("wait 2");
			Assert.All(row, p => Assert.True(p.destroyed));
			Assert.True(gm.score >= 30 + 7 * 10);
			Game.Settle(s);
			Assert.DoesNotContain(-1, Game.Colours().Cast<int>());

			// Four in a column makes a vertical line piece, which clears its column.
			Game.Paint(s, (5, 2, 0), (5, 3, 0), (5, 5, 0), (4, 4, 0));
			s.Run("swap 4 4 5 4");
			s.Run("wait 0.5");
			// Made at the swapped cell (5,4), it falls into the cleared cells below; a blast fires it.
			GamePiece line = Enumerable.Range(0, 7).Select(y => gm.board[5, y].piece).First(p => p.pd is VerticalPiece);
			Game.Settle(s);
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
		using (HostSession s = Game.Board(1))
		{
			// Four colours laid so that no swap makes a line of three.
			foreach (Board b in gm.board)
			{
				b.reset(gm.pieceTypes[0], (b.arrayRef[0] + 2 * (b.arrayRef[1] % 2)) % 4);
			}
			Assert.False(gm.hasPossibleMove());
			int[] counts = Game.Colours().Cast<int>().GroupBy(k => k).OrderBy(g => g.Key).Select(g => g.Count()).ToArray();
			s.Run("wait 0.2");
			Assert.True(GameObject.Find("UI Root/ResetBoard/Title").activeSelf);
			s.Run("wait 2");
			Game.Settle(s);
			Assert.True(gm.hasPossibleMove());
			int[,] c = Game.Colours();
			Assert.False(AnyMatch(c));
			Assert.Equal(counts, c.Cast<int>().GroupBy(k => k).OrderBy(g => g.Key).Select(g => g.Count()).ToArray());
			Assert.Equal(0, gm.moves);
		}
	}

	[Fact]
	public void LinesOfThreeClearJustThoseCellsAcrossOrDown()
	{
		using (HostSession s = Game.Board(1))
		{
			// Across: 0 0 _ with a 0 below the gap.
			Game.Paint(s, (0, 3, 0), (1, 3, 0), (2, 2, 0));
			List<GamePiece> line = new[] { (0, 3), (1, 3) }.Select(p => gm.board[p.Item1, p.Item2].piece).ToList();
			GamePiece beside = gm.board[3, 3].piece;
			s.Run("swap 2 2 2 3");
			s.Run("wait 0.4");
			Assert.All(line, p => Assert.True(p.destroyed));
			Assert.False(beside.destroyed);
			Assert.Equal(3, gm.matchCount[0]);
			Assert.Equal(30, gm.score);
			Game.Settle(s);

			// Down: a column of three, the third brought in from the side.
			Game.Paint(s, (4, 0, 0), (4, 1, 0), (3, 2, 0));
			s.Run("swap 3 2 4 2");
			s.Run("wait 0.4");
			Assert.True(gm.matchCount[0] >= 6);
			Assert.DoesNotContain(gm.pieceTypes.Skip(1), k => gm.board.Cast<Board>().Any(b => b.pd == k));
		}
	}

	[Fact]
	public void ClearedCellsFillFromAboveAndNewLinesClearAsACascade()
	{
		using (HostSession s = Game.Board(1))
		{
			// Row 0 clears (0 0 _ 0 above); columns 0-2 fall one cell and bring
			// 2 2 beside the 2 at (3,1): a second line of the same swap.
			Game.Paint(s, (0, 0, 0), (1, 0, 0), (2, 1, 0), (1, 2, 2), (2, 2, 2), (3, 1, 2));
			GamePiece fallen = gm.board[1, 2].piece;
			s.Run("swap 2 1 2 0");
			s.Run("wait 3");
			Game.Settle(s);
			Assert.True(fallen.destroyed);
			Assert.Equal(1, gm.moves);
			Assert.Equal(3, gm.matchCount[0]);
			Assert.True(gm.matchCount[2] >= 3);
			// The second line scores double.
			Assert.True(gm.score >= 30 + 60);
			Assert.DoesNotContain(-1, Game.Colours().Cast<int>());
		}
	}
}
