using System.Linq;
using System.Reflection;
using Host;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Every level the map offers has a file, and its board asks for the goals the play panel shows.</summary>
public class LevelFilesTests
{
	[Fact]
	public void EveryLevelOpensABoardWithTheTablesGoals()
	{
		string[] table = (string[])typeof(TargetManager).GetField("levelTarget", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(new TargetManager());
		using (HostSession s = Game.Boot())
		{
			s.Run("wait 3");
			for (int level = 1; level <= Commondata.GameTotalLevelNumber; level++)
			{
				GameDataManager.Instance.setLevelNumber(level);
				SceneManager.LoadScene("GameScene");
				s.Run("wait 0.1");
				// goal ids 7 and 13 are the random monster (board kind 2) and the boss (kind 5); the others are collected
				string[] want = table[level - 1].Split(',').Skip(2).Select(g => g.Split('-'))
					.Select(g => (g[0] == "7" ? 2 : g[0] == "13" ? 5 : 1) + "x" + g[1]).OrderBy(g => g).ToArray();
				string[] got = Game.Gm.gum.typeList.Select(r => r[0] + "x" + r[2]).OrderBy(g => g).ToArray();
				Assert.True(want.SequenceEqual(got), $"level {level}: {string.Join(" ", want)} / {string.Join(" ", got)}");
			}
			Game.NoExceptions();
		}
	}
}
