// Stand-in helper for the plugins' callbacks: queued from any thread, run on the player loop (drained each frame).
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace StandIn
{
	public class PlayerLoopQueue : MonoBehaviour
	{
		static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
		static PlayerLoopQueue driver;

		// Makes the driver object if there is none; call it on the main thread.
		public static void Ensure()
		{
			if (driver == null)
			{
				var go = new GameObject("PlayerLoopQueue");
				DontDestroyOnLoad(go);
				driver = go.AddComponent<PlayerLoopQueue>();
			}
		}

		// From any thread: the action runs on a coming frame.
		public static void Post(Action action) { queue.Enqueue(action); }

		// From the main thread: the action runs on the next frame.
		public static void Next(Action action) { Ensure(); queue.Enqueue(action); }

		void Update()
		{
			// Only what was queued before this frame; what these actions queue runs on the next one.
			for (int n = queue.Count; n > 0 && queue.TryDequeue(out var action); n--)
			{
				try { action(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		void OnDestroy()
		{
			if (driver == this)
				queue.Clear();
		}
	}
}
