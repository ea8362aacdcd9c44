/*
 * Drives the Google Play leaderboard button. When already connected, a click opens the
 * leaderboards UI; otherwise it subscribes to the connection result and starts a connect. A
 * successful result triggers a leaderboard load and hooks the leaderboard and achievement load
 * events. Those handlers push scores and achievement progress through the SubmitAchievement
 * singleton. Every handler removes itself from its event before doing any work, so each
 * subscription fires at most once per click.
 */
using UnityEngine;

using UnityEngine.UI;
public class GoogleLogin : MonoBehaviour
{
	public GameObject GameCenterPanel;
	public GameObject AchievementPanel;

	void Start () 
	{   gameObject.SetActive (true);
   
       
    }
	
	void OnDestroy() {

	    // The handler is removed only if the connection singleton has not been destroyed. A click
	    // that never got a connection result stays subscribed until this point.
	    if (!SA.Common.Pattern.Singleton<GooglePlayConnection>.IsDestroyed)
	    {
	        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;

	    }
	}
    public void buttonClicked()
    {
        // AchievementPanel is optional; a null reference just skips hiding it.
        if (AchievementPanel != null)
        {
            AchievementPanel.SetActive(false);
        }
	    if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
	    {
	            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
	        }
	        else {
	        
	            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

	            SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
	        }
		
    }
	
		void OnPlayerConnected()
		{
			GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
         
		}
    private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
        if (result.IsSuccess) {
            Debug.Log("Connected!");
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.LoadLeaderBoards();
			// Scores are submitted only after the leaderboard load reports success.
			GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
			GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
		} else {
            Debug.Log("Connection failed with code: " + result.code);
		}
        Debug.Log("GooglePlayConnectionResult.code = " + result.code);

	}

	void OnAchivmentsLoaded(GooglePlayResult result) {
		GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;
		if(result.isSuccess){
			Singleton<SubmitAchievement>.Instance.submitAllAchievementData();
		}
	}

	void OnLeaderBoardsLoaded(GooglePlayResult result) {
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		if(result.isSuccess){		
			Singleton<SubmitAchievement>.Instance.Leaderboards();
		}
		else {		
			AndroidMessage.Create("Leader-Boards Loaded error: ", result.message);
		}
	}


	public void closeGooglePanel(){

		GameData.isPanelOpen = false;
		GameCenterPanel.SetActive (false);
	}


}
