/*
 * Runs the Facebook friend-list panels and the sync of saved progress after a Facebook login. When
 * enabled, the component either builds one row per friend from FacebookProfile.main or shows the
 * login panel, depending on its type and on FB.IsLoggedIn. Friend data that is not yet loaded is
 * requested, and the rows are built when FacebookProfile.OnFriendsLoaded fires. A finished login
 * opens a loading panel and asks UserSaveController for the saved user data; its completion
 * handlers copy inventory and level stars into GameDataManager, refresh every ButtonSprite and
 * then show the friend list. GameData.isPanelOpen is set when a full panel opens and cleared when
 * one is hidden.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using Facebook.MiniJSON;
using System.Collections.Generic;
using LitJson;
using CI.HttpClient;

public class FacebookFriendList : MonoBehaviour
{




	/// <summary>
	/// The chosen value picks the OnEnable branch; endLevelPanel matches no case there, so enabling
	/// it does nothing.
	/// </summary>
	public	enum listType {fullPanel = 0,startLevelPanel = 1,endLevelPanel=2}
	public listType type;

	[Header("FullPanel")]
	public	GameObject LoginFullPanel;
	public	GameObject FriendListFullPanel;
	public GameObject FBRewardPanel;
	public GameObject FBLoadingPanel;
	public GameObject loadinglbl;
	public GameObject synclbl;
	[Header("StartLevel")]
	public 	GameObject FacebookLoginPanel;
	public 	GameObject FacebookFriendListPanel;
	public GameObject BG;

	private bool isLoadedFriend = false;
	[Header("FriendList")]
	public	GameObject friendInfo;
	public	UIGrid grid;
	public	GameObject NoFriendTips;
	/// <summary>
	/// Shared by ShowFriends and OnFriendsLoadedShow so the friend rows are built at most once per
	/// component.
	/// </summary>
	public	bool isLoaded = false;
    public static event System.Action OnSyncData = delegate { };

	private void OnEnable()
	{
	
		switch (type) {
		
		case listType.fullPanel:
				ShowFriends ();
			break;


		case listType.startLevelPanel:
			if (FB.IsLoggedIn) {
				FacebookLoginPanel.SetActive (false);
				FacebookFriendListPanel.SetActive (true);
				BG.SetActive (true);
				ShowFriends ();
			} else {
				FacebookLoginPanel.SetActive (true);
				FacebookFriendListPanel.SetActive (false);
				BG.SetActive (false);
			}
			break;

		}



	}



	void ShowFriends()
	{
		// Friends already loaded are shown at once; otherwise the component waits for the load
		// event.
		if (FacebookProfile.main.IsFrindsInfoLoaded) {
			if (!isLoaded) {
				isLoaded = true;
				InitFriendList ();
			}
		} else {
			// The handler is added before LoadFriends is called, so it is already in place even if
			// the event fires during that call.
			FacebookProfile.OnFriendsLoaded += OnFriendsLoadedShow;
			FacebookProfile.main.LoadFriends ();
		}
	}



	void OnFriendsLoadedShow()
	{
		Debug.Log ("-----OnFriendsLoadedShow----" + FacebookProfile.main.friendsList.Count);
		// Removed on its first call so a later friends load does not build rows again.
		FacebookProfile.OnFriendsLoaded -= OnFriendsLoadedShow;
		if (!isLoaded) {
			isLoaded = true;
			InitFriendList ();
		}
	}



	void InitFriendList()
	{
		var friendsList = FacebookProfile.main.friendsList;

		if (friendsList.Count > 0) {
		
			foreach (var info in friendsList)
			{

			
				// Each row is a clone of the hidden friendInfo template under the same parent. The
				// scale is reset because assigning Transform.parent keeps the clone's world scale.
				Transform item = Instantiate(friendInfo).transform;
				item.gameObject.SetActive(true);
				item.parent = friendInfo.transform.parent;
				item.localScale = Vector3.one;
			

				item.Find ("Name").GetComponent<UILabel> ().text =info.Name;

				Debug.Log ("name = " + info.Name);

				// The square profile picture becomes a sprite covering the whole texture, with its
				// pivot at the centre.
				var mytexture = info.profileImages[FacebookProfileImageSize.square] as Texture2D;
				item.Find ("Icon").GetComponent<UI2DSprite> ().sprite2D = Sprite.Create (mytexture, new Rect (0, 0, mytexture.width, mytexture.height), new Vector2 (0.5f, 0.5f));

			}


		
		

			// Run after all clones are added, so the grid lays out the new rows in one pass.
			grid.Reposition ();

			isLoadedFriend = true;

		}
		else
		{
			Debug.Log ("Invite your Friends");
			// An empty friends list shows the invite tip instead of rows.
			NoFriendTips.SetActive(true);

		}


	}





	public void ShowFriendPanel()
	{
		// The hide methods below clear this flag again.
		GameData.isPanelOpen = true;
		if (FB.IsLoggedIn) {
		
			FriendListFullPanel.SetActive (true);
		
		} else {
		
			LoginFullPanel.SetActive (true);
		}
	
	}

	public void HideFriendListFullPanel()
	{

		FriendListFullPanel.SetActive (false);

		GameData.isPanelOpen=false;
	}

	public void HideLoginFullPanel()
	{
		LoginFullPanel.SetActive (false);
		GameData.isPanelOpen=false;
	}




	public void LoginFacebook()
	{
		// A one-shot subscription; FBLoginFinsh removes it when the login completes.
		FacebookProfile.OnLoginFinished += FBLoginFinsh;
		FacebookProfile.main.Login();

	}




	public void LoginOutFacebook()
	{
		FacebookProfile.OnLogOut += FacebookProfile_OnLogOut;
		FacebookProfile.main.Logout ();
	}

	void FacebookProfile_OnLogOut ()
	{
		FacebookProfile.OnLogOut -= FacebookProfile_OnLogOut;
	}



	void FBLoginFinsh()
	{
		FacebookProfile.OnLoginFinished -= FBLoginFinsh;

		// "Loading" shows while the server data is fetched; "sync" takes over once the data
		// arrives.
		GameData.isPanelOpen = true;
		LoginFullPanel.SetActive (false);
		FBLoadingPanel.SetActive(true);
		loadinglbl.SetActive(true);
		synclbl.SetActive(false);

		// Each handler is taken off before it is added, so logging in again does not stack them;
		// OnDestroy takes them off for good.
		UserSaveController.OnPostUserCompleteAction-=UserSaveController_OnPostUserCompleteAction;
		UserSaveController.OnGetUserCompleteAction-=UserSaveController_OnGetUserCompleteAction;
		UserSaveController.OnNoUpdateCompleteAction-=UserSaveController_OnNoUpdateCompleteAction;
		UserSaveController.OnPostUserCompleteAction+=UserSaveController_OnPostUserCompleteAction;
		UserSaveController.OnGetUserCompleteAction+=UserSaveController_OnGetUserCompleteAction;
		UserSaveController.OnNoUpdateCompleteAction+=UserSaveController_OnNoUpdateCompleteAction;

		// The reply comes back through one of the handlers added above.
		Singleton<UserSaveController>.Instance.GetUserData ();

	}

	void OnDestroy()
	{
		UserSaveController.OnPostUserCompleteAction-=UserSaveController_OnPostUserCompleteAction;
		UserSaveController.OnGetUserCompleteAction-=UserSaveController_OnGetUserCompleteAction;
		UserSaveController.OnNoUpdateCompleteAction-=UserSaveController_OnNoUpdateCompleteAction;
	}

	void UserSaveController_OnNoUpdateCompleteAction ()
	{
		FBLoadingPanel.SetActive (false);
		FriendListFullPanel.SetActive(true);
	}

	void UserSaveController_OnGetUserCompleteAction (JsonData userData)
	{
		// Removed on the first reply, so a later fetch needs the handler added again, as
		// GetUserData does.
		UserSaveController.OnGetUserCompleteAction-=UserSaveController_OnGetUserCompleteAction;

		loadinglbl.SetActive(false);
		synclbl.SetActive(true);

		string inventory;



		// The first record's inventory is read as comma-separated integers, e.g. "5,0,2,1,3,0"
		// gives SyncData(5,0,2,1,3,0). It needs at least six entries; fewer entries or a
		// non-number make int.Parse or the indexing throw.
		inventory=userData["data"][0]["inventory"].ToString();


		string[] counts=inventory.Split(new char[]{','});

		GameDataManager.Instance.SyncData(int.Parse(counts[0]),int.Parse(counts[1]),int.Parse(counts[2]),int.Parse(counts[3]),int.Parse(counts[4]),int.Parse(counts[5]));


		string levelScore=userData["data"][0]["level_score"].ToString();

		// Each character of level_score is one level's entry, up to the current level, so the
		// string length less one becomes the level count.
		char[] levelStars=levelScore.ToCharArray();


		GameDataManager.Instance.SyncLevelData(levelStars);

		// For example, a level_score of "3321" has four characters, so setLevelNum(3) is called.
		GameDataManager.Instance.setLevelNum(levelStars.Length - 1);

		// The buttons are refreshed only after the synced data has been stored.
		StartCoroutine(RefashButtonState());

	}






	void UserSaveController_OnPostUserCompleteAction (HttpResponseMessage<byte[]> obj)
	{
		UserSaveController.OnPostUserCompleteAction-=UserSaveController_OnPostUserCompleteAction;
		// GetInt returns 0 when the key is missing, so the reward panel shows only on the first
		// post after install.
		if(PlayerPrefs.GetInt("FirstLoginFb")==0)
		{


			PlayerPrefs.SetInt("FirstLoginFb",1);
			FBLoadingPanel.SetActive (false);

			FriendListFullPanel.SetActive (true);

			FBRewardPanel.SetActive(true);
			// Started by name; the coroutine hides the reward panel after two seconds.
			StartCoroutine("CloseFBRewardPanel");

		}

	}


	IEnumerator RefashButtonState()
	{
		// The buttons are synced one every 0.05 s after a 0.1 s delay, so ten buttons keep the
		// loading panel up for about 0.6 s.
		yield return new WaitForSeconds (0.1f);
		ButtonSprite[] buttons=FindObjectsOfType<ButtonSprite>();
		for(int i=0;i<buttons.Length;i++)
		{
			buttons[i].SyncButton();
			yield return new WaitForSeconds (0.05f);
		}

		FBLoadingPanel.SetActive (false);
		FriendListFullPanel.SetActive (true);
	}


	IEnumerator CloseFBRewardPanel()
	{
		yield return new WaitForSeconds (2);
		FBRewardPanel.SetActive(false);
	}




	public void InviteFBFriends()
	{ 
		// Invites with no preset recipients or filters, allow at most 100 recipients, and pass
		// empty data.
		FB.AppRequest (
			"Come play this great game!",
			null,
			null,
			null,
			100,
			string.Empty,
			"INVITE FRIENDS", delegate(IAppRequestResult result) {
			RewardInviteFB(result);
		}

		);
	}


	void RewardInviteFB(IAppRequestResult result)
	{
		// A failed or errored request returns without a reward.
		if (!string.IsNullOrEmpty (result.Error)) {

			return;
		}

		// The raw result is JSON; its "to" field is read as a comma-separated list of invited ids.
		var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;

		string recipients = string.Empty;

		object to;
		dict.TryGetValue("to", out to);
		recipients = to as string;

		Debug.Log("----RewardInviteFB-----" + recipients);

	
		if (recipients != string.Empty) {
		
			var invitedIds = recipients.Split(new char[]{','});
			if(invitedIds.Length>0)
			{
				// The reward is per invited id, capped; e.g. a bonus of 10 with 3 ids gives 30
				// coins, lowered to coinMaxInvite if it is above that cap.
				int rewardCoins=GameData.coinBonusInvite*invitedIds.Length;

				if(rewardCoins>GameData.coinMaxInvite) rewardCoins=GameData.coinMaxInvite;

				GameDataManager.Instance.addConin_Count(rewardCoins);
			}
		}
	}






	public void GetAppLink()
	{
		FB.GetAppLink(
			delegate(IAppLinkResult result) {
			// The app link result is only logged.
			Debug.Log (result.RawResult);
			return;
		});
	}




	//分享链接
	public void ShareFB()
	{
		FacebookProfile.main.Share ();
	}




	public void SendHeart()
	{
		// Sends a SEND action on the "heart" object to friends the player picks; the result
		// handler only logs the recipients.
		FB.AppRequest (
			"Give you a life.",
			OGActionType.SEND,
			"heart",
			null,
			string.Empty,
			"Send Gift",
			delegate(IAppRequestResult result) {
			SendHeartFB(result);
		}
		
		);
	}


	void SendHeartFB(IAppRequestResult result)
	{
		if (!string.IsNullOrEmpty (result.Error)) {
			
			return;
		}
		
		var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
		
		string recipients = string.Empty;
		
		object to;
		dict.TryGetValue("to", out to);
		recipients = to as string;

		Debug.Log("----SendHeartFB-----" + recipients);

	}




	/// <summary>
	/// Unlike FBLoginFinsh, this adds only the get and no-update handlers, each removed first so
	/// repeated calls add it once.
	/// </summary>
	public void GetUserData()
	{
		UserSaveController.OnGetUserCompleteAction-=UserSaveController_OnGetUserCompleteAction;
		UserSaveController.OnNoUpdateCompleteAction-=UserSaveController_OnNoUpdateCompleteAction;
		UserSaveController.OnGetUserCompleteAction+=UserSaveController_OnGetUserCompleteAction;
		UserSaveController.OnNoUpdateCompleteAction+=UserSaveController_OnNoUpdateCompleteAction;

		Singleton<UserSaveController>.Instance.GetUserData ();
	}


	public void PostUserData()
	{
		Singleton<UserSaveController>.Instance.GetUserData ();
	}








}
