// Stand-in for Unity's engine (not rebuilt): the host-facing settings of the headless engine (data folder, seed, screen, save server…).
using System;
using System.IO;

namespace StandIn
{
	public static class Settings
	{
		/// <summary>Folder of PlayerPrefs.json (also Application.persistentDataPath).</summary>
		public static string DataFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "data");
		/// <summary>Seed of UnityEngine.Random; null draws a random seed.</summary>
		public static int? Seed { get; set; }
		/// <summary>Folder Resources.Load reads files from.</summary>
		public static string ResourcesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		/// <summary>Base URL of the save server.</summary>
		public static string SaveServer { get; set; } = "http://127.0.0.1:5010";
		public static string FacebookUserId { get; set; } = "local-user";
		public static string[] FacebookFriends { get; set; } = new string[0];
		public static int ScreenWidth { get; set; } = 720;
		public static int ScreenHeight { get; set; } = 1280;

		/// <summary>Reads GAME_DATA_DIR, GAME_SEED, GAME_SAVE_SERVER, GAME_FB_USER, GAME_FB_FRIENDS (comma separated).</summary>
		public static void FromEnvironment()
		{
			string v;
			if (!string.IsNullOrEmpty(v = Environment.GetEnvironmentVariable("GAME_DATA_DIR"))) DataFolder = v;
			if (int.TryParse(Environment.GetEnvironmentVariable("GAME_SEED"), out int seed)) Seed = seed;
			if (!string.IsNullOrEmpty(v = Environment.GetEnvironmentVariable("GAME_SAVE_SERVER"))) SaveServer = v;
			if (!string.IsNullOrEmpty(v = Environment.GetEnvironmentVariable("GAME_FB_USER"))) FacebookUserId = v;
			if ((v = Environment.GetEnvironmentVariable("GAME_FB_FRIENDS")) != null)
				FacebookFriends = v.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
