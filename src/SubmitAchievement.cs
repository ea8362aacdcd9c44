/*
 * Pushes locally stored progress to Google Play. Levels cleared, total stars, milestone levels,
 * dragon wins and consecutive passes become achievement steps or unlocks. The level count and star
 * total also go to two leaderboards. Every submit method returns early unless the connection state
 * is connected, so calls made offline are dropped rather than queued. submitAllAchievementData
 * runs each submitter in turn and then the leaderboards, and the login flow calls it once
 * achievements load.
 */
using UnityEngine;

public class SubmitAchievement : Singleton<SubmitAchievement> {
	/// <summary>
	/// Array positions carry meaning in the methods below: 0–2 track levels cleared, 3–6 total
	/// stars, 7–10 levels 15, 50, 80 and 100, 11 dragon wins, 12 a ten-step pass, and 13
	/// consecutive passes.
	/// </summary>
	public static string[] googleAchievementId  = new string[14]{
		"YOUR_GOOGLE_ACHIEVEMENT_ID_01", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_02", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_03", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_04", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_05", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_06", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_07", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_08", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_09", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_10", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_11", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_12", 
		"YOUR_GOOGLE_ACHIEVEMENT_ID_13",
		"YOUR_GOOGLE_ACHIEVEMENT_ID_14"
	};
	
	/// <summary>
	/// Index 0 receives the cleared-level count and index 1 the total stars, both sent from
	/// Leaderboards.
	/// </summary>
	public static string[] googleLoaderBoardId = new string[2]{
		"YOUR_GOOGLE_LEADERBOARD_ID_LEVEL",
		"YOUR_GOOGLE_LEADERBOARD_ID_STARS"
	};


	/// <summary>
	/// Submits the level number.
	/// </summary>
	public void submitLevelNumber(){
		// One less than the current level number is sent as the step count, so a current level of
		// 12 sends 11 to each of the first three achievements.
		int presentLevelNumber = GameDataManager.Instance.getCurrentLevelNum() - 1;
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			return;
		}
		for(int i = 0 ; i < 3 ; i++){
			GPAchievement achi= SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetAchievement(googleAchievementId[i]);
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SetStepsImmediate(achi.Id, presentLevelNumber);
			// Unlocks the achievement once the fetched achievement object reports its steps as
			// complete.
			if(achi.CurrentSteps == achi.TotalSteps){
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(achi.Id);
			}
		}
	}

	/// <summary>
	/// Submits the stars number.
	/// </summary>

	public void submitStarsNumber(){
		int allStar = PlayerPrefs.GetInt("SnowTotalNumber", 0);
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			return;
		}
		for(int i = 0 ; i < 4 ; i++){
			GPAchievement achi= SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetAchievement(googleAchievementId[3 + i]);
			// Achievements already at their total are skipped, so only unfinished star
			// achievements receive the running star total.
			if(achi.CurrentSteps < achi.TotalSteps){
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SetStepsImmediate(achi.Id, allStar);
				if(achi.CurrentSteps == achi.TotalSteps){
					SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(achi.Id);
				}
			}
		}
	}

	/// <summary>
	/// Submits the level star.
	/// </summary>

	public void submitLevelStar(){
		int levelNumber = GameDataManager.Instance.getLevelNumber();
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			return;
		}
		int star = GameDataManager.Instance.getLevelStars(levelNumber);
		// Only these exact level numbers unlock anything; any other level falls through every
		// branch and sends nothing.
		if(levelNumber == 15){

			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(googleAchievementId[7]);

		}else if(levelNumber == 50){

			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(googleAchievementId[8]);
			
		}else if(levelNumber == 80){

			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(googleAchievementId[9]);
			
		}else if(levelNumber == 100){

			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(googleAchievementId[10]);

		}
	}
	
	/// <summary>
	/// Submits the beat dragon times.
	/// </summary>

	public void submitBeatDragonTimes(){
		int beatTimes = PlayerPrefs.GetInt("BeatDragonTimes", 0);
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			return;
		}
		// Steps are set to the stored win count outright, not added to the current value.
		GPAchievement achi= SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetAchievement(googleAchievementId[11]);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SetStepsImmediate(achi.Id, beatTimes);
		if(achi.CurrentSteps == achi.TotalSteps){
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(achi.Id);
		}
	}
	
	/// <summary>
	/// Submits the last step complete level.
	/// </summary>

	public void submitLastStepCompleteLevel(){
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			return;
		}
		
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(googleAchievementId[11]);		
	}


	public void submitPassLevelUseTenStep(){
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			return;
		}
		
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(googleAchievementId[12]);		
	}



	public void submitPassFiveLevel(int times){
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			return;
		}
		
		// times is the length of the current run of consecutive passes, as computed in
		// submitAllAchievementData.
		GPAchievement achi= SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetAchievement(googleAchievementId[13]);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SetStepsImmediate(achi.Id, times);
	}

	/// <summary>
	/// Leaderboards submit star and level nummber;
	/// </summary>

	public void Leaderboards(){
		// Both values are read before the connection check, but nothing is sent while offline.
		int levelNum = GameDataManager.Instance.getCurrentLevelNum() - 1;
		int totalStar = PlayerPrefs.GetInt("SnowTotalNumber", 0);
		if(GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED){
			return;
		}
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScoreById(googleLoaderBoardId[0], levelNum, string.Empty);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScoreById(googleLoaderBoardId[1], totalStar, string.Empty);
		
	}


	/// <summary>
	/// Each submitter checks the connection on its own, so when offline only the local run
	/// bookkeeping below still executes.
	/// </summary>
	public void submitAllAchievementData(){
		submitLevelNumber();
		submitStarsNumber();
		submitLevelStar();
		submitBeatDragonTimes();
		submitPassLevelUseTenStep();
		// Builds the run of consecutive passed levels stored as a comma list, e.g. "7,8" with
		// presentLevel 9 gives "7,8,9" and runLength 3; a run the win has already ended with
		// presentLevel, e.g. "7,8,9", counts as it is; any gap restarts at 1.
		int presentLevel = GameDataManager.Instance.getCurrentLevelNum() - 1;
		string passFiveString = PlayerPrefs.GetString("PassFiveLevel", string.Empty);
		int runLength = 0;
		if(passFiveString != string.Empty){
			// Only the last entry is parsed. int.Parse throws FormatException if that entry is not
			// a number, which would stop the method before the step and leaderboard submits.
			string[] passedLevels = passFiveString.Split(',');
			int passedCount = passedLevels.Length;
			if(presentLevel - int.Parse(passedLevels[passedCount - 1]) == 1){
				passFiveString += ",";
				passFiveString += "" + presentLevel;
				runLength = passedCount + 1;
			}else if(presentLevel == int.Parse(passedLevels[passedCount - 1])){
				runLength = passedCount;
			}else{
				passFiveString = ""+ presentLevel;
				runLength = 1;
			}
		}else{
			// With nothing stored yet, the run starts with this level alone.
			passFiveString = ""+ presentLevel;
			runLength = 1;
		}
		
		// The win (GameUIManager.setThroughFiveConsecutiveNumber) keeps the list in PlayerPrefs,
		// so only the step count leaves this method.
		submitPassFiveLevel(runLength);
		// Leaderboards are submitted last and repeat their own connection check.
		Leaderboards();
	}

}
