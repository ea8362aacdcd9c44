/*
 * Checks that the level files match the goal table the play panel shows. For each level, the first
 * test loads GameScene and compares the goals the board was built with against TargetManager's
 * private levelTarget table, ignoring order. The second test writes a 7x7 level with
 * CreateLevelMapXmlFile into a scratch folder, reads it back, and checks the parsed weights and
 * empty lists.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using StandIn;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Every level the map offers has a file, and its board asks for the goals the play panel shows.</summary>
public class LevelFilesTests
{
	[Fact]
	public void EveryLevelOpensABoardWithTheTablesGoals()
	{
		// Reads the private instance field levelTarget from a fresh TargetManager. Each entry is a
		// comma list whose first two fields are skipped; the rest are "id-count" goals.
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
				// Rows of the board's typeList become "kind x count" and are sorted, so "7-4" in
				// the table and a row of kind 2 and count 4 both give "2x4".
				string[] got = Game.Gm.gum.typeList.Select(r => r[0] + "x" + r[2]).OrderBy(g => g).ToArray();
				Assert.True(want.SequenceEqual(got), $"level {level}: {string.Join(" ", want)} / {string.Join(" ", got)}");
			}
			Game.NoExceptions();
		}
	}

	[Fact]
	public void ALevelSavedWithTheDefaultOptionalStringsLoadsAgainWithEachCellsOwnWeights()
	{
		// The current directory and Settings.ResourcesFolder are process-wide, so both are saved
		// here and put back in finally.
		string dir = Game.Folder(), cwd = Directory.GetCurrentDirectory(), res = Settings.ResourcesFolder;
		using (HostSession s = Game.Boot())
		{
			s.Run("wait 3");
			SceneManager.LoadScene("GameScene");
			s.Run("wait 0.1");
			Directory.CreateDirectory(Path.Combine(dir, "Assets/Resources/LevelData"));
			// One "0" per cell of the 7x7 board, 49 in all.
			string cells = string.Join(",", Enumerable.Repeat("0", 49));
			// Weights for 49 cells: "3 1 " (space-separated with a trailing space) should parse to
			// [3, 1], and "False" to no weights.
			string weights = string.Join(",", new[] { "3 1 ", "False", "2 5 " }.Concat(Enumerable.Repeat("False", 46)));
			try
			{
				// Switches to the scratch folder so the write lands in the
				// Assets/Resources/LevelData made above, and the read below looks there too.
				Directory.SetCurrentDirectory(dir);
				LevelMapManager.CreateLevelMapXmlFile(Game.Gm, Game.Wc, 7, 7, 4, "9001", "1,1,1,1", cells, cells, cells, cells, cells, weights);
				Settings.ResourcesFolder = Path.Combine(dir, "Assets/Resources");
				BoardLayout bl = new BoardLayout();
				LevelMapManager.readLevelMapXmlFile("9001", Game.Gm, Game.Wc, bl);
				// All-zero cell strings give no empty pieces and no conveyor rows.
				Assert.Empty(bl.EmptyPieceArray);
				Assert.Empty(bl.conveyRowArray);
				Assert.Equal(new[] { 3, 1 }, bl.colorWeight[0].weights);
				Assert.Empty(bl.colorWeight[1].weights);
				Assert.Equal(new[] { 2, 5 }, bl.colorWeight[2].weights);
			}
			finally
			{
				Directory.SetCurrentDirectory(cwd);
				Settings.ResourcesFolder = res;
			}
		}
	}
}
