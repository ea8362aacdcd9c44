// Stand-in for Unity's engine (not rebuilt): scenes (SceneManager, Scene, AsyncOperation) built by host-registered builders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Builds scenes by calling a registered builder action in place of loading scene files, and
	/// moves async loads forward by frame count.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
		static Scene active;
		static (int index, string name, Action build)? pending;
		static readonly List<(AsyncOperation op, (int, string, Action) scene)> asyncLoads = new List<(AsyncOperation, (int, string, Action))>();

		public static Scene GetActiveScene() => active;
		public static void LoadScene(string sceneName) { var s = Lookup(sceneName, -1); if (s != null) pending = s; }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Async(Lookup(null, sceneBuildIndex));

		static (int, string, Action)? Lookup(string name, int index)
		{
			foreach (var s in scenes) if (name != null ? s.name == name : s.index == index) return s;
			Debug.LogError("Scene '" + (name ?? index.ToString()) + "' is not registered; staying in the current scene.");
			return null;
		}
		static AsyncOperation Async((int, string, Action)? s)
		{
			if (s == null) return null;
			var op = new AsyncOperation { progress = 0f };
			asyncLoads.Add((op, s.Value));
			return op;
		}

		/// <summary>Each frame the pending async loads progress toward 0.9; one whose activation is allowed loads at the frame's end.</summary>
		internal static void AdvanceAsync()
		{
			foreach (var (op, s) in asyncLoads.ToArray())
			{
				// Progress grows by a fixed 0.1 per frame up to 0.9, unlike Unity, where it
				// follows the real loading work.
				op.progress = Math.Min(0.9f, op.progress + 0.1f);
				if (op.progress >= 0.9f && op.allowSceneActivation && pending == null) { pending = s; asyncLoads.Remove((op, s)); pendingOp = op; }
			}
		}
		static AsyncOperation pendingOp;

		internal static void LoadPending()
		{
			if (pending == null) return;
			var s = pending.Value; pending = null;
			Load(s);
			if (pendingOp != null) { pendingOp.progress = 1f; pendingOp.isDone = true; pendingOp = null; }
		}

		internal static void Load((int index, string name, Action build) s)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) Engine.DestroyNow(go);
			Engine.pendingDestroy.RemoveAll(p => Object.IsNull(p.obj));
			active = new Scene { name = s.name };
			Engine.building = true;
			try { s.build(); }
			catch (Exception e) { StandIn.Player.Write("Exception in the builder of scene '" + s.name + "': " + e); }
			finally { Engine.building = false; }
			Engine.AfterBuild();
		}

		internal static void Reset()
		{
			active = default;
			pending = null; pendingOp = null;
			asyncLoads.Clear();
		}
	}
}
