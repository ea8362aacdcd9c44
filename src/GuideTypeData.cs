using System.Collections.Generic;

/// <summary>
/// Tutorial texts and tables. The map's feature hints are indexed 0 spin, 1 snow, 2 cookie.
/// The in-level tables are indexed by the 0-based level, then the page: a label, up to 10 cells
/// to raise above the dim layer (-1 ends the list) and the swap to show (start cell, cell to swap
/// with; -1 shows the next button instead). A booster page's start cell is where the booster must
/// be dropped. Level 1 teaches a swap on the colours its level file fixes; level 6 hands out the
/// first free booster. The "...1" tables serve levels from 62 on listed in have_guide_level; none are.
/// </summary>
public static class GuideTypeData
{
	public static string[] guideselectl_label = new string[] {
		"Spin the lucky wheel here! Your first spin each day is free.",
		"Collect snowflakes by earning stars, then claim rewards here.",
		"Finish missions here to win coins and boosters."
	};

	public const int levels = 62;
	public const int pages = 2;

	public static GuideType[] level_have_guide = new GuideType[levels];
	public static int[] guidegamelnewplay_num = new int[levels];
	public static string[,,] guidegamelnewplay_label = new string[levels, pages, 1];
	public static int[,,,] guidegamelnewplay_point = new int[levels, pages, 10, 2];
	public static int[,,,] guidegamelnewplay_exchangepoint = new int[levels, pages, 2, 2];

	public static List<int> have_guide_level = new List<int>();
	public static string[,,] guidegamelnewplay_label1 = new string[0, pages, 1];
	public static int[,,,] guidegamelnewplay_point1 = new int[0, pages, 10, 2];
	public static int[,,,] guidegamelnewplay_exchangepoint1 = new int[0, pages, 2, 2];

	static GuideTypeData()
	{
		page(0, GuideType.Guide_gameLayer, "Swap these two pieces to line up three of the same colour!", new int[] { 3, 2, 3, 3 }, 2, 3, 3, 3, 4, 3, 3, 2);
		page(0, GuideType.Guide_gameLayer, "Well done! Collect the pieces shown at the top before your moves run out.", null);
		page(5, GuideType.Guide_gameLayerProperty, "Here is a free hammer! Drag it onto a piece to smash it.", new int[] { 3, 3, 3, 3 }, 3, 3);
	}

	/// <summary>Adds the level's next page: its label, swap (x, y, x, y) or null, and cells as x, y pairs.</summary>
	static void page(int level, GuideType type, string label, int[] swap, params int[] cells)
	{
		int p = guidegamelnewplay_num[level]++;
		level_have_guide[level] = type;
		guidegamelnewplay_label[level, p, 0] = label;
		for (int i = 0; i < 4; i++)
		{
			guidegamelnewplay_exchangepoint[level, p, i / 2, i % 2] = swap != null ? swap[i] : -1;
		}
		for (int k = 0; k < 10; k++)
		{
			guidegamelnewplay_point[level, p, k, 0] = 2 * k < cells.Length ? cells[2 * k] : -1;
			guidegamelnewplay_point[level, p, k, 1] = 2 * k < cells.Length ? cells[2 * k + 1] : -1;
		}
	}
}
