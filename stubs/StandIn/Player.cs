// Stand-in for Unity's engine (not rebuilt): the host's player API (scene registry, boot, frames, reset, log, prefabs, resources).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StandIn
{
	public static class Player
	{
		/// <summary>Debug.Log, OpenURL, share … lines, in order.</summary>
		public static List<string> Log { get; } = new List<string>();
		public static void Write(string line) { lock (Log) Log.Add(line); }
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; set; }
		public static string ActiveScene => SceneManager.GetActiveScene().name;

		public static void RegisterScene(int buildIndex, string name, Action build)
		{
			SceneManager.scenes.RemoveAll(s => s.index == buildIndex || s.name == name);
			SceneManager.scenes.Add((buildIndex, name, build));
		}
		/// <summary>Loads build index 0 at once.</summary>
		public static void Boot()
		{
			foreach (var s in SceneManager.scenes) if (s.index == 0) { SceneManager.Load(s); return; }
			Debug.LogError("No scene with build index 0 is registered.");
		}
		/// <summary>One frame: 1/60 s of game time, scaled by Time.timeScale.</summary>
		public static void Frame() => Engine.Frame();
		public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
		/// <summary>Runs 60 frames per second of (unscaled) frame time.</summary>
		public static void Wait(float seconds) => Frames(Math.Max(1, (int)Math.Round(seconds * 60f)));

		/// <summary>Destroys every object (DontDestroyOnLoad ones too) and clears coroutines, input, time, quit flag, log, caches; keeps the registered scenes.</summary>
		public static void Reset()
		{
			Engine.Reset();
			SceneManager.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			UnityEngine.Random.Reset();
			Resources.Reset();
			Resources.registered.Clear();
			QuitRequested = false;
			lock (Log) Log.Clear();
		}

		/// <summary>A GameObject that is an asset: not in the scene, gets no messages, not found by Find; Instantiate makes a live copy.</summary>
		public static GameObject CreatePrefab(string name) => new GameObject(name, false) { isAsset = true };
		/// <summary>What Resources.Load(path) returns (after a file of that name).</summary>
		public static void RegisterResource(string path, UnityEngine.Object asset) => Resources.registered[path] = asset;
		/// <summary>All live scene objects, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects => Engine.objects.FindAll(g => !g.destroyed);
	}
}
