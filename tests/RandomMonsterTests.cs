using System.Linq;
using Host;
using Xunit;

/// <summary>Level 12's random monsters: they fall in with the refills and a match clears them for the goal.</summary>
public class RandomMonsterTests
{
	static GameManager Gm => Game.Gm;

	static bool IsMonster(Board b)
	{
		return b.piece != null && b.piece.pd is RandomMonsterPiece;
	}

	/// <summary>A swap that moves a monster into the line it makes.</summary>
	static Game.Swap MonsterSwap()
	{
		return Game.Swaps().FirstOrDefault(m => IsMonster(Gm.board[m.X2, m.Y2]) && m.N1 > 0 || IsMonster(Gm.board[m.X1, m.Y1]) && m.N2 > 0);
	}

	[Fact]
	public void AMonsterMatchedByASwapCountsForTheGoal()
	{
		using (HostSession s = Game.Play(12))
		{
			Game.Swap swap = null;
			for (int move = 0; move < 20 && (swap = MonsterSwap()) == null; move++)
			{
				Game.Move(s, Game.Swaps().First(m => m.Matches));
				Assert.True(Gm.board.Cast<Board>().Count(IsMonster) <= 2);
			}
			Assert.NotNull(swap);
			Assert.Equal(2, Gm.gum.typeList[1][0]);
			UILabel label = Gm.gum.grouplist[1].transform.Find("count 1").GetComponent<UILabel>();
			int need = JMFUtils.wc.randomMonsterNeed;
			Assert.Equal(need.ToString(), label.text);
			Game.Move(s, swap);
			Assert.True(JMFUtils.wc.randomMonsterNeed < need);
			Assert.Equal(JMFUtils.wc.randomMonsterNeed.ToString(), label.text);
			Game.NoExceptions();
		}
	}
}
