using System;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Level 12's random monsters: they fall in with the refills and a match clears them for the goal.</summary>
public class RandomMonsterTests
{
	static GameManager Gm { get { return JMFUtils.gm; } }

	static bool IsMonster(Board b)
	{
		return b.piece != null && b.piece.pd is RandomMonsterPiece;
	}

	static int Colour(Board b)
	{
		return b.piece != null && (b.piece.pd is NormalPiece || IsMonster(b)) ? b.piece.slotNum : -1 - b.arrayRef[0] - 100 * b.arrayRef[1];
	}

	static int Line(Func<int, int, int> at, int x, int y, int dx, int dy)
	{
		int n = 1, c = at(x, y);
		for (int i = 1; x + i * dx < Gm.boardWidth && y + i * dy < Gm.boardHeight && at(x + i * dx, y + i * dy) == c; i++) n++;
		for (int i = 1; x - i * dx >= 0 && y - i * dy >= 0 && at(x - i * dx, y - i * dy) == c; i++) n++;
		return n;
	}

	/// <summary>A swap of two colour pieces that lines up three; with <paramref name="monster"/> one where a monster moves into the line.</summary>
	static int[] FindSwap(bool monster)
	{
		foreach (Board a in Gm.board)
		{
			foreach (Board b in new[] { a.right, a.top })
			{
				if (b == null || Colour(a) < 0 || Colour(b) < 0)
				{
					continue;
				}
				Func<int, int, int> at = (x, y) => Colour(Gm.board[x, y] == a ? b : Gm.board[x, y] == b ? a : Gm.board[x, y]);
				foreach (Board c in new[] { a, b })
				{
					int x = c.arrayRef[0], y = c.arrayRef[1];
					if ((!monster || IsMonster(c == a ? b : a)) && Math.Max(Line(at, x, y, 1, 0), Line(at, x, y, 0, 1)) >= 3)
					{
						return new[] { a.arrayRef[0], a.arrayRef[1], b.arrayRef[0], b.arrayRef[1] };
					}
				}
			}
		}
		return null;
	}

	static void Swap(HostSession s, int[] swap)
	{
		Assert.Equal("", s.Run("swap " + string.Join(" ", swap)));
		for (int i = 0; i < 40 && !Gm.isBoardStable(); i++)
		{
			s.Run("wait 0.5");
		}
		s.Run("wait 0.5");
	}

	[Fact]
	public void AMonsterMatchedByASwapCountsForTheGoal()
	{
		using (HostSession s = new HostSession(StartTests.TempFolder(), 1))
		{
			s.Boot();
			GameDataManager.Instance.setLevelNum(11);
			GameDataManager.Instance.SyncLevelData(new string('3', 11).ToCharArray());
			GameDataManager.Instance.setHeartNum(5);
			GameDataManager.Instance.ChangeGuideLevelgameL(99);
			s.Run("wait 3");
			s.Run("call StartPage.startButtonClick");
			s.Run("call MainButton.RoomPlayButton");
			s.Run("wait 2");
			HostSession.Active(typeof(ButtonSprite)).Cast<ButtonSprite>().First(b => b.thisLevelNum == 12).openPlayPanel();
			s.Run("wait 1");
			Assert.Equal("", s.Run("call PanelPlay.PlayGame"));
			s.Run("wait 4");
			Assert.Equal(GameState.GameActive, Gm.gameState);
			Assert.Equal(2, JMFUtils.wc.maxOnScreen);

			int[] swap = null;
			for (int move = 0; move < 20 && (swap = FindSwap(true)) == null; move++)
			{
				Swap(s, FindSwap(false));
				Assert.True(Gm.board.Cast<Board>().Count(IsMonster) <= 2);
			}
			Assert.NotNull(swap);
			Assert.Equal(2, Gm.gum.typeList[1][0]);
			UILabel label = Gm.gum.grouplist[1].transform.Find("count 1").GetComponent<UILabel>();
			int need = JMFUtils.wc.randomMonsterNeed;
			Assert.Equal(need.ToString(), label.text);
			Swap(s, swap);
			Assert.True(JMFUtils.wc.randomMonsterNeed < need);
			Assert.Equal(JMFUtils.wc.randomMonsterNeed.ToString(), label.text);
			Assert.DoesNotContain(Player.Log, l => l.StartsWith("Exception"));
		}
	}
}
