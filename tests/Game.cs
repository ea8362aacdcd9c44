using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The tests' shared steps: a run on a fresh data folder, the way from the start page through
/// home and the map onto a board, and the swaps a board offers.
/// </summary>
static class Game
{
	public static GameManager Gm => JMFUtils.gm;
	public static WinningConditions Wc => JMFUtils.wc;

	public static string Folder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>Starts the game on the folder (a fresh one by default); <paramref name="before"/> then sets the saved state.</summary>
	public static HostSession Boot(string folder = null, Action<GameDataManager> before = null)
	{
		HostSession s = new HostSession(folder ?? Folder(), 1);
		s.Boot();
		before?.Invoke(GameDataManager.Instance);
		return s;
	}

	/// <summary>Boots and goes from the start page to the home screen.</summary>
	public static HostSession Home(string folder = null)
	{
		HostSession s = Boot(folder);
		s.Run("wait 3");
		Call(s, "StartPage.startButtonClick");
		s.Run("wait 0.2");
		return s;
	}

	/// <summary>Boots and goes start page → home → map as the player does.</summary>
	public static HostSession Map(Action<GameDataManager> before = null, string folder = null)
	{
		HostSession s = Boot(folder, before);
		Enter(s);
		return s;
	}

	/// <summary>From the loading scene through the start page and home onto the map.</summary>
	public static void Enter(HostSession s)
	{
		s.Run("wait 3");
		Call(s, "StartPage.startButtonClick");
		s.Run("wait 1");
		Call(s, "MainButton.RoomPlayButton");
		s.Run("wait 2");
		Assert.Equal("map", Player.ActiveScene);
	}

	/// <summary>The levels before this one won with 3 stars each, lives full, tutorials seen; from the map onto its board.</summary>
	public static HostSession Play(int level, Action<GameDataManager> before = null)
	{
		HostSession s = Map(g =>
		{
			Reach(level);
			g.setHeartNum(5);
			g.ChangeGuideLevelgameL(99);
			before?.Invoke(g);
		});
		Start(s, level);
		return s;
	}

	/// <summary>The player has won the levels before this one, with 3 stars each.</summary>
	public static void Reach(int level)
	{
		GameDataManager.Instance.setLevelNum(level - 1);
		if (GameDataManager.Instance.GetLevelInfoCount() < level - 1)
		{
			GameDataManager.Instance.SyncLevelData(new string('3', level - 1).ToCharArray());
		}
	}

	public static ButtonSprite Level(int n) => HostSession.Active(typeof(ButtonSprite)).Cast<ButtonSprite>().First(b => b.thisLevelNum == n);

	/// <summary>On the map: the level's button, Play, and the board once the goal panel has slid in.</summary>
	public static void Start(HostSession s, int level)
	{
		Level(level).openPlayPanel();
		s.Run("wait 1");
		Call(s, "PanelPlay.PlayGame");
		s.Run("wait 4");
		Assert.Equal("GameScene", Player.ActiveScene);
		Assert.Equal(GameState.GameActive, Gm.gameState);
	}

	/// <summary>Opens the level's board at once, as the play panel does, after <paramref name="before"/> sets the saved state.</summary>
	public static HostSession Open(int level, Action<GameDataManager> before = null, string folder = null)
	{
		HostSession s = Boot(folder);
		s.Run("wait 3");
		GameDataManager.Instance.setLevelNumber(level);
		before?.Invoke(GameDataManager.Instance);
		SceneManager.LoadScene("GameScene");
		s.Run("wait 0.5");
		Assert.Equal("GameScene", Player.ActiveScene);
		return s;
	}

	/// <summary>Opens the level's board, its tutorials seen, and lets the goal panel slide in.</summary>
	public static HostSession Board(int level)
	{
		HostSession s = Open(level, g => g.ChangeGuideLevelgameL(99));
		s.Run("wait 2.5");
		Assert.Equal(GameState.GameActive, Gm.gameState);
		return s;
	}

	/// <summary>A button click through the host: it answers nothing and nothing throws.</summary>
	public static void Call(HostSession s, string target)
	{
		Assert.Equal("", s.Run("call " + target));
		NoExceptions();
	}

	public static void NoExceptions()
	{
		string bad = Player.Log.FirstOrDefault(l => l.StartsWith("Exception"));
		Assert.True(bad == null, bad);
	}

	public static bool On(string path)
	{
		GameObject go = GameObject.Find(path);
		return go != null && go.activeInHierarchy;
	}

	public static string Label(string path) => GameObject.Find("UI Root/" + path).GetComponent<UILabel>().text;

	/// <summary>Each cell's colour; -1 where no piece can be matched or moved.</summary>
	public static int[,] Colours()
	{
		int[,] c = new int[Gm.boardWidth, Gm.boardHeight];
		foreach (Board b in Gm.board)
		{
			c[b.arrayRef[0], b.arrayRef[1]] = b.piece == null || !b.piece.pd.isMatchable || !b.panel.isMatchable() || !b.panel.isSwitchable() ? -1 : b.piece.slotNum;
		}
		return c;
	}

	/// <summary>The cells of the lines of three or more through (x, y).</summary>
	public static int Lined(int[,] c, int x, int y)
	{
		int w = c.GetLength(0), h = c.GetLength(1), k = c[x, y], cells = 0;
		if (k < 0) return 0;
		for (int d = 0; d < 2; d++)
		{
			int dx = 1 - d, dy = d, n = 1;
			for (int i = 1; x + i * dx < w && y + i * dy < h && c[x + i * dx, y + i * dy] == k; i++) n++;
			for (int i = 1; x - i * dx >= 0 && y - i * dy >= 0 && c[x - i * dx, y - i * dy] == k; i++) n++;
			cells += n >= 3 ? n : 0;
		}
		return cells;
	}

	/// <summary>A swap of two neighbours: the cells, then for each the colour that moves in and the pieces it lines up there.</summary>
	public record Swap(int X1, int Y1, int X2, int Y2, int K1, int N1, int K2, int N2)
	{
		public bool Matches => N1 + N2 > 0;
		public bool Lines(int colour) => K1 == colour && N1 > 0 || K2 == colour && N2 > 0;
		public override string ToString() => $"swap {X1} {Y1} {X2} {Y2}";
	}

	/// <summary>The swaps of two neighbouring pieces of different colours.</summary>
	public static List<Swap> Swaps()
	{
		int[,] c = Colours();
		List<Swap> all = new List<Swap>();
		for (int x = 0; x < Gm.boardWidth; x++)
			for (int y = 0; y < Gm.boardHeight; y++)
				foreach ((int x2, int y2) in new[] { (x + 1, y), (x, y + 1) })
				{
					if (x2 >= Gm.boardWidth || y2 >= Gm.boardHeight || c[x, y] < 0 || c[x2, y2] < 0 || c[x, y] == c[x2, y2]) continue;
					(c[x, y], c[x2, y2]) = (c[x2, y2], c[x, y]);
					all.Add(new Swap(x, y, x2, y2, c[x, y], Lined(c, x, y), c[x2, y2], Lined(c, x2, y2)));
					(c[x, y], c[x2, y2]) = (c[x2, y2], c[x, y]);
				}
		return all;
	}

	/// <summary>The swap that lines up the most pieces, those of the wanted colours counting ten times.</summary>
	public static Swap Best(params int[] wanted)
	{
		Func<int, int> weight = k => wanted.Contains(k) ? 10 : 1;
		Swap best = Swaps().Where(m => m.Matches).OrderByDescending(m => m.N1 * weight(m.K1) + m.N2 * weight(m.K2)).FirstOrDefault();
		Assert.NotNull(best);
		return best;
	}

	/// <summary>The player's swap, then play until the board is still; it costs a move.</summary>
	public static void Move(HostSession s, Swap m)
	{
		int moves = Gm.moves;
		Assert.Equal("", s.Run(m.ToString()));
		Settle(s);
		Assert.Equal(moves + 1, Gm.moves);
	}

	public static void Settle(HostSession s)
	{
		for (int i = 0; i < 40 && !Gm.isBoardStable(); i++) s.Run("wait 0.5");
		s.Run("wait 0.5");
		Assert.True(Gm.isBoardStable());
	}

	/// <summary>
	/// Paints the plain and special pieces with colours 1-3 in a pattern with no line of three
	/// (colour 0 is kept for the shapes a test draws), then the given cells.
	/// </summary>
	public static void Paint(HostSession s, params (int x, int y, int colour)[] cells)
	{
		foreach (Board b in Gm.board)
		{
			if (b.piece != null && (b.pd is NormalPiece || b.pd.isSpecial))
			{
				b.reset(Gm.pieceTypes[0], 1 + (b.arrayRef[0] + 2 * (b.arrayRef[1] % 2)) % 3);
			}
		}
		foreach (var (x, y, colour) in cells)
		{
			Gm.board[x, y].reset(Gm.pieceTypes[0], colour);
		}
		s.Run("wait 0.2");
		Assert.True(Gm.isBoardStable());
	}
}
