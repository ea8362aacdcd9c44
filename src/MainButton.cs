/*
 * Drives the main menu scene. Awake loads the global saved record, stamps the first-launch time
 * and starts Unity Ads. Start creates the banner and interstitial ads, copies the saved music and
 * sound flags onto the buttons and into GameData, and grants first-run rewards. Button handlers
 * move between the main panel (CurrentPageStay 0) and the level panel (1), and Update routes the
 * Escape key into the same handlers.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GameDataEditor;

public class MainButton : MonoBehaviour {


	public UIButton soundbutton;
	public UIButton musicbutton;

	public GameObject MainPanel;
	public GameObject ExitPanel;
	public GameObject moreButton;
	public GameObject MorePanel;
	public AudioPlayer ap;

	/// <summary>
	/// Global saved record filled in Awake; Start reads its music and sound flags, and RatingButton
	/// reads its level_num.
	/// </summary>
	private GDEglobal_dataData data;

    /// <summary>
    /// Set when Escape is handled so repeated presses are ignored; Exit_game, ExitNo and
    /// Back_MainPanel clear it to accept the next press.
    /// </summary>
    bool PressEscape = false;

	// Ad Banner objects
	GoogleMobileAdBanner banner1 = null;
    
	/// <summary>
	/// Freezes game time and drops to 1 fps while in the background, then restores time scale 1 and
	/// Start's 45 fps cap on resume.
	/// </summary>
	void OnApplicationPause(bool pause_state)
	{
		if (pause_state) {
			Time.timeScale = 0;
			Application.targetFrameRate = 1;
		} else {
			Time.timeScale = 1;
			Application.targetFrameRate = 45;
		}
	}

	void OnDestroy () {
		GoogleMobileAd.OnAdInAppRequest -= OnInAppRequest;
		//unload resource from memory
		Resources.UnloadUnusedAssets();
	}

	void Awake()
	{
		// init global data
		if (!GDEDataManager.Init("12Animal_data"))
		{
			Debug.Log ("Status: Something went wrong. GDEDataManager was not initialized!");
			return;
		}

		if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.global_data_global_item, out data))
		{
			Debug.Log ("Status: Something went wrong. Couldn't load Read Scene data!");
			return;
		}

		//记录玩家安装第一次启动游戏时间
		if (PlayerPrefs.GetString("MissionData","0").Equals("0")) {
			// Written only while the key still holds its default "0", so later launches keep the
			// first value; MissisonManager.MissionDataInit subtracts it from the current ticks to
			// count days.
			PlayerPrefs.SetString("MissionData",DateTime.Now.Ticks.ToString());
		}
        
        if (string.IsNullOrEmpty(GameData.unityAdsGameId))
        {
            Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
        }
        else if (!Advertisement.isSupported)
        {
            Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
        }
        else if (Advertisement.isInitialized)
        {
            Debug.Log("Unity Ads is already initialized.");
        }
        else
        {
            Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", GameData.unityAdsGameId, "disabled"));
            Advertisement.Initialize(GameData.unityAdsGameId, false);
        }
        
		if (!Advertisement.isInitialized && Advertisement.isSupported && !string.IsNullOrEmpty(GameData.unityAdsGameId)) {
			Advertisement.Initialize (GameData.unityAdsGameId, false);
		}
	}

	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;//设置屏幕常亮
		Application.targetFrameRate = 45;

        GoogleMobileAd.Init();

        initBannerAds();
        initInterstitialAds();

		// GameData.Music_state and Sound_state are seeded from the saved flags, and MusicButton
		// and SoundButton branch on them.
		if (data.isMusicOn == true) {
			musicbutton.normalSprite = "MusicOnPNG";
		} else {
			musicbutton.normalSprite = "MusicOffPNG";
		}

		if (data.isSoundOn == true) {
			soundbutton.normalSprite = "SoundOnPNG";
		} else {
			soundbutton.normalSprite = "SoundOffPNG";
		}

		GameData.Music_state = data.isMusicOn;
		GameData.Sound_state = data.isSoundOn;
        
		// Hides the main panel at once, so OnBannerLoadedAction later keeps the banner hidden, and
		// shows an interstitial.
		if (GameData.show_room == true) {
			MainPanel.SetActive (false);
            
			//add 插页广告
			showInterstitialAds ();
		}
        
		if (PlayerPrefs.GetInt ("notificationIsClicked", 1) == 1 && PlayerPrefs.GetInt ("HasDailyRewardNotifi", 0) == 0) {
			NotificationController.main.DailyRewardNotification ();
		}

        // One-time gift of 200 coins; setting playerFirstGame to 1 stops it from repeating.
        if ( PlayerPrefs.GetInt("playerFirstGame", 0) == 0)
        {
			GameDataManager.Instance.addConin_Count (200);
			PlayerPrefs.SetInt ("playerFirstGame",1);
        }
        
		//判断是不是第一次启动游戏，第一次启动游戏，不显示Cross
		if (PlayerPrefs.GetInt("IsFirstLoadGame",0) == 0) {
			// The first launch only stores the flag, so no promo appears. On later launches the
			// promo window opens only while isFirstLoadGame is true and its content has loaded,
			// and then the flag is cleared.
			PlayerPrefs.SetInt ("IsFirstLoadGame",1);
			GameData.isFirstLoadGame = false;
		}else if(GameData.isFirstLoadGame && Area730.CrossPromo.CrossPromoController.Instance != null){
			if(Area730.CrossPromo.CrossPromoController.Instance.CrossPromoLoaded()) {
				GameData.isFirstLoadGame = false;
				Area730.CrossPromo.CrossPromoController.Instance.ShowPromoWindow (4);
			}
			else
				Debug.Log (" Main button     图片没有下载");
		}
	}

    /// <summary>
    /// Subscribes the in-app request handler, which OnDestroy removes, then starts and loads the
    /// interstitial that showInterstitialAds displays.
    /// </summary>
    void initInterstitialAds()
    {
        GoogleMobileAd.OnAdInAppRequest += OnInAppRequest;
        GoogleMobileAd.StartInterstitialAd ();

        //【CN】加载插页广告【EN】Loading Interstitial Ads
        GoogleMobileAd.LoadInterstitialAd ();
    }

	void OnInAppRequest(string productId) {

		// Indicate to the plug-in that this purchase is not valid
		Debug.Log("In App Request for product Id: " + productId + " received");
		GoogleMobileAd.RecordInAppResolution(GADInAppResolution.kGADInAppDoNotPurchase);
	}

    /// <summary>
    /// Creates a bottom-centre smart banner that stays hidden on load, leaving OnBannerLoadedAction
    /// to decide. Back_MainPanel calls this again after PlayButton has destroyed the previous
    /// banner.
    /// </summary>
    void initBannerAds()
    {
        // Create a banner.
        banner1 = GoogleMobileAd.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        banner1.OnLoadedAction += OnBannerLoadedAction;
        // Hide the banner.
        banner1.ShowOnLoad = false;
    }

	/// <summary>
	/// One-shot handler: it unsubscribes itself and shows the banner only while the main panel is
	/// active, so a banner that loads after the player has left that panel stays hidden.
	/// </summary>
	void OnBannerLoadedAction( GoogleMobileAdBanner banner ) 
	{
		Debug.Log ("banner id:" + banner.id);
		// unregister
		banner.OnLoadedAction -= OnBannerLoadedAction;

		//[CN]在Awake时isActiveAndEnabled=false，导致Show无效
		//[EN]isActiveAndEnabled = false in Awake, lead to Show is invalid
		//[CN]判断此时游戏还是进入选择关卡界面
		//[EN]Judge the current game is entering level selection interface
		if (MainPanel.activeSelf) {
			banner.Show ();
		}
	}

	void showInterstitialAds ()
	{ 
		GoogleMobileAd.ShowInterstitialAd();
	}
    
	void Update () {
        if (Input.GetKeyDown("escape") && !PressEscape)
        {
            PressEscape = true;
            ap.button_click.play_withoutGM(ap);
            // Page 0 is the main panel, where Escape opens or closes the exit dialog; page 1 is
            // the level panel, where Escape returns to the main panel.
            switch (PetGameData.CurrentPageStay)
            {
                case 0:
                    
                     Exit_game();
                    break;
                case 1:
                    Back_MainPanel();
                    break;

            }

        }

    
    }

    private void Exit_game()
    {
        if (PetGameData.exit_game == false)
        {
            ExitPanel.SetActive(true);
            PetGameData.exit_game = true;
            PressEscape = false;
        }
        else
        {
            ExitNo();
        }
    }

    //enter level
    public void PlayButton()
	{	//[cn]释放banner对象和背后代码  [en]Release the banner object and server
		if (banner1 != null) {
			GoogleMobileAd.DestroyBanner(banner1.id);
			banner1 = null;
		}
		ap.button_click.play_withoutGM(ap);
		MainPanel.SetActive (false);
        PetGameData.CurrentPageStay = 1;
    }

    //music control and sound control
    public void MusicButton()
	{
		if (GameData.IsMouseOveUGUI)
			return;
		// Branches on GameData.Music_state; both branches store the new state and swap the sprite
		// before toggleBGM, and only switching music off plays the click sound.
		if (GameData.Music_state == true) {
			ap.button_click.play_withoutGM(ap);
             GameDataManager.Instance.ChangeMusicState(false);
            musicbutton.normalSprite = "MusicOffPNG";
            ap.toggleBGM ();
		} else {
			GameDataManager.Instance.ChangeMusicState(true);
			musicbutton.normalSprite = "MusicOnPNG";
			ap.toggleBGM ();
		}
	}
    public void SoundButton()
	{
		if (GameData.IsMouseOveUGUI)
			return;
		// Only turning sound off plays the click, and it plays before enableSoundFX is cleared;
		// turning sound on is silent.
		if (GameData.Sound_state == true) {
            ap.button_click.play_withoutGM(ap);
			GameDataManager.Instance.ChangeSoundState (false);
            soundbutton.normalSprite = "SoundOffPNG";
            ap.enableSoundFX = false;
		} else {
			GameDataManager.Instance.ChangeSoundState (true);
			soundbutton.normalSprite = "SoundOnPNG";
			ap.enableSoundFX = true;
		}
	}

	//MORE MORE
	public void MoreButton(){
		if (GameData.IsMouseOveUGUI)
			return;
		ap.button_click.play_withoutGM(ap);
		Animation animation = MorePanel.GetComponent<Animation>();
		animation.Play("morePanel");
	}

	//FACEBOOK
	public void FBButton(){
		ap.button_click.play_withoutGM(ap);
	}

	//Rating
	public void RatingButton(){
		if (GameData.IsMouseOveUGUI)
			return;
        // The stage shown is level_num + 1, so a stored level_num of 4 reads as stage 5; the link
        // is googleShareUrl followed by the app identifier.
        UM_ShareUtility.ShareMedia("Share to Friends",  "I found a Cool Match Game,the link is " + GameData.googleShareUrl + Application.identifier + " , I was on "+ (data.level_num + 1).ToString() + " Stage. Wish play with you.Come join me!");

	}

	//back to last panel
	public void Back_MainPanel()
	{
        PetGameData.CurrentPageStay  -= 1;
        ap.button_click.play_withoutGM(ap);
        MainPanel.SetActive(true);
        PressEscape = false;
		// Rebuilds the banner only if PlayButton destroyed it; because MainPanel is active again,
		// the new banner shows once it loads.
		if (banner1 == null) {
			initBannerAds();
		}
    }

	//for other scene
	public void RoomPlayButton()
	{
        if (GameData.IsMouseOveUGUI)
            return;
        ap.button_click.play_withoutGM(ap);
        StartCoroutine ("LoadLevelScene");
    }

	IEnumerator LoadLevelScene()
	{
		if (banner1 != null) {
			GoogleMobileAd.DestroyBanner(banner1.id);
		}
		yield return new WaitForSeconds(0);
		GameData.rewardPanel = true;
        SceneManager.LoadScene("map");
    }

	//back to last panel
	public void Back_MorePanel()
	{
        ap.button_click.play_withoutGM(ap);

        Animation animation = MorePanel.GetComponent<Animation>();
        animation.Play("closeMorePanel");
    }

	public void OpenUrl(string url)
	{
		Application.OpenURL(url);
	}

	//exit panel NO

	public void ExitNo()
	{
		ap.button_click.play_withoutGM (ap);
		PetGameData.exit_game = false;
		// Exit animations 0 to 2 hide the panel after LaterClose's one-second delay, and any other
		// value hides it at once; exit_game is reset first so the next Escape reopens the dialog.
		if (GameData.current_exit_animation == 0
			|| GameData.current_exit_animation == 1
			|| GameData.current_exit_animation == 2) {
			StartCoroutine ("LaterClose");
		} else {
			ExitPanel.SetActive (false);
		}
        PressEscape = false;

    }
    IEnumerator LaterClose()
	{
		yield return new WaitForSeconds(1f);
		ExitPanel.SetActive (false);
	}

	//exit panel YES
	public void QuitGame(){
		ap.button_click.play_withoutGM(ap);
		Application.Quit();
	}

	public void CleanAllData(){
        GameDataManager.Instance.cleanAllData();
    }

	// google plus share
	public void GooglePlusShare(){
		
		AndroidSocialGate.StartShareIntent ( "Share"
			, "I found a Cool Bubble Game,the link is " +GameData.googleShareUrl +Application.identifier +"  !!! Wish play with you.Come join me!"
			, "com.google.android.apps.plus"
		);
	}
}
