// Stand-in for the Android plugin's Google Play services: the connection succeeds, leaderboards and achievements load, scores and steps are kept and logged.
using System;
using System.Collections.Generic;
using StandIn;

/// <summary>
/// Nothing reaches Google Play services: Connect and both loads report success through their static
/// events one frame later, and achievement steps and best scores live only in the manager's
/// dictionaries for the life of the process.
/// </summary>
public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
	public bool IsSuccess = true;
	public string code = "SUCCESS";
}

public class GooglePlayResult
{
	public bool isSuccess;
	public string message;

	public GooglePlayResult(bool isSuccess, string message)
	{
		this.isSuccess = isSuccess;
		this.message = message;
	}
}

public class GPAchievement
{
	public string Id;
	public int CurrentSteps;
	/// <summary>
	/// Every achievement has 100 total steps here, whereas the service gives each achievement the
	/// step count set in its definition.
	/// </summary>
	public int TotalSteps = 100;
	public bool Unlocked;
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };
	public static event Action ActionPlayerConnected = delegate { };

	// Connects on the next frame; the player's achievements are loaded with the connection.
	public void Connect()
	{
		if (State == GPConnectionState.STATE_CONNECTED || State == GPConnectionState.STATE_CONNECTING)
			return;
		State = GPConnectionState.STATE_CONNECTING;
		PlayerLoopQueue.Next(() =>
		{
			State = GPConnectionState.STATE_CONNECTED;
			ActionPlayerConnected();
			ActionConnectionResultReceived(new GooglePlayConnectionResult());
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.LoadAchievements();
		});
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		State = GPConnectionState.STATE_DISCONNECTED;
	}
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded = delegate { };
	public static event Action<GooglePlayResult> ActionAchievementsLoaded = delegate { };

	// Kept: achievements by id (steps, unlocked) and the best score submitted to each leaderboard.
	public readonly Dictionary<string, GPAchievement> Achievements = new Dictionary<string, GPAchievement>();
	public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

	public void LoadLeaderBoards()
	{
		PlayerLoopQueue.Next(() => ActionLeaderboardsLoaded(new GooglePlayResult(true, "Leaderboards loaded")));
	}

	public void LoadAchievements()
	{
		PlayerLoopQueue.Next(() => ActionAchievementsLoaded(new GooglePlayResult(true, "Achievements loaded")));
	}

	public void ShowLeaderBoardsUI()
	{
		Player.Write("google play: leaderboards");
	}

	public GPAchievement GetAchievement(string id)
	{
		GPAchievement a;
		if (!Achievements.TryGetValue(id, out a))
			Achievements[id] = a = new GPAchievement { Id = id };
		return a;
	}

	// The kept entry is replaced, so an object read before keeps the old steps, as the service's copy does.
	public void SetStepsImmediate(string id, int steps)
	{
		var a = GetAchievement(id);
		int current = Math.Max(a.CurrentSteps, Math.Min(steps, a.TotalSteps));
		Achievements[id] = new GPAchievement { Id = id, CurrentSteps = current, TotalSteps = a.TotalSteps, Unlocked = a.Unlocked || current == a.TotalSteps };
		Player.Write("google play: steps " + id + " " + steps);
	}

	public void UnlockAchievementById(string id)
	{
		var a = GetAchievement(id);
		Achievements[id] = new GPAchievement { Id = id, CurrentSteps = a.TotalSteps, TotalSteps = a.TotalSteps, Unlocked = true };
		Player.Write("google play: unlock " + id);
	}

	public void SubmitScoreById(string id, long score, string tag)
	{
		long best;
		if (!Scores.TryGetValue(id, out best) || score > best)
			Scores[id] = score;
		Player.Write("google play: score " + id + " " + score);
	}
}
