// Stand-in for Unity Ads (UnityEngine.Advertisements): ads are ready once initialized; a shown video finishes.
using System;
using StandIn;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }

		public static bool IsReady() { return isInitialized; }
		public static bool IsReady(string placementId) { return isInitialized; }

		public static void Show(string placementId) { Show(placementId, null); }

		// The video is written to the log; its result reaches the callback on the next frame.
		public static void Show(string placementId, ShowOptions options)
		{
			var callback = options == null ? null : options.resultCallback;
			if (!IsReady(placementId))
			{
				if (callback != null) callback(ShowResult.Failed);
				return;
			}
			Player.Write("ad: video " + placementId);
			if (callback != null)
				PlayerLoopQueue.Next(() => callback(ShowResult.Finished));
		}
	}
}
