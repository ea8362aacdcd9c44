// Stand-in for Unity's engine (not rebuilt): the host's input feed (mouse and keys for the coming frames).
using UnityEngine;

namespace StandIn
{
	/// <summary>Queues input; each frame takes the moves, at most one button change, and the keys (down for that frame).</summary>
	public static class InputFeed
	{
		public static void MouseDown(Vector3 screen) => Input.feed.Enqueue((1, screen, KeyCode.None));
		public static void MouseMove(Vector3 screen) => Input.feed.Enqueue((0, screen, KeyCode.None));
		public static void MouseUp(Vector3 screen) => Input.feed.Enqueue((2, screen, KeyCode.None));
		public static void Key(KeyCode k) => Input.feed.Enqueue((3, default, k));
	}
}
