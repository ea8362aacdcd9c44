/*
 * Runs the map scene's panels and start-up flow. Awake initializes Unity Ads if needed and clears
 * the shared GameData.isPanelOpen flag. Start shows or hides the ad buttons by ad readiness and
 * loads the global and daily reward records. It then decides whether to open the rate and daily
 * reward panels, and whether to resume play or ask for hearts. Each open and close method sets
 * isPanelOpen alongside its panel, and Update reads it on escape to close every listed panel or,
 * with none open, return to LoadScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using GameDataEditor;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class PanelManager : MonoBehaviour
{

    public GameObject panelShow;
    public AudioPlayer audioPlayer;
    public GameObject heartPanel;
    public GameObject shieldLayer;
    public GameObject ratePanel;
    public GameObject panelDailyReward;
    GDEdailyreward_default_dailyData rewardData;
    GDEglobal_dataData data;

    LevelScneShopManager levelScneScript;
    public GameObject shopPanel;

    public UILabel topSnowNumber;

    public GameObject adsPanel;
    public GameObject adsPanel1;

    public GameObject[] panel;

    public GameObject[] unityAdsButton;

    void OnApplicationPause(bool pause_state)
    {
        // While the app is in the background, game time is frozen and the frame rate drops to 1;
        // on resume they go back to 1 and 45.
        if (pause_state)
        {
            Time.timeScale = 0.0f;
            Application.targetFrameRate = 1;
        }
        else
        {
            Time.timeScale = 1.0f;
            Application.targetFrameRate = 45;
        }
    }

    bool enableTestMode = false;
    string gameId = "YOUR_UNITY_ADS_GAME_ID";
    string zoneId = "rewardedVideoZone";
    void Awake()
    {
        // Awake runs on every load of this scene, so initialization is skipped once Ads is already
        // initialized.
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(GameData.unityAdsGameId, enableTestMode);
        }

        GameData.isPanelOpen = false;
    }

    void Start()
    {
        if (unityAdsButton != null)
        {
            // Ad readiness is checked once here, so the buttons keep this state until the scene
            // reloads.
            if (Advertisement.IsReady())
            {
                for (int i = 0; i < unityAdsButton.Length; i++)
                {
                    unityAdsButton[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < unityAdsButton.Length; i++)
                {
                    unityAdsButton[i].SetActive(false);
                }
            }
        }

        levelScneScript = shopPanel.GetComponent<LevelScneShopManager>();

        #region load_gde_data
        // Any load failure returns early, skipping the rate, daily reward and resume logic below.
        if (!GDEDataManager.Init("12Animal_data"))
        {
            Debug.Log("Status: Something went wrong. GDEDataManager was not initialized!");
            return;
        }
        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.global_data_global_item, out data))
        {
            Debug.Log("Status: Something went wrong. Couldn't load Read Scene data!");
            return;
        }

        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.dailyreward_default_daily_rewardData, out rewardData))
        {
            Debug.Log("Status: Something went wrong. Couldn't load Read Scene data!");
            return;
        }
        #endregion


        // The rate panel appears on a level that is a multiple of five, such as level 10. It needs
        // the one-shot showRatePanel flag to be set and the game to be not yet rated; the flag is
        // cleared either way.
        if (GameData.showRatePanel && GameDataManager.Instance.getCurrentLevelNum() % 5 == 0 && !GameDataManager.Instance.GetRateStatus())
        {
            OpenRatePanel();
        }
        GameData.showRatePanel = false;
        if (FacebookProfile.main.IsLogin())
        {
            Singleton<UserSaveController>.Instance.UpdateUserData();
        }

        // The daily panel opens when days is 0, after a completed seven-day run (reset first), or
        // when the last claim was yesterday. A claim made today keeps it closed, and any other gap
        // resets the run and opens it.
        if (GameData.rewardPanel)
        {
            if (rewardData.days == 0)
            {
                GameData.isPanelOpen = true;
                panelDailyReward.SetActive(true);
            }
            else
            {
                if (rewardData.days == 7)
                {
                    rewardData.days = 0;
                    for (int i = 0; i < 7; i++)
                    {
                        rewardData.isReward[i] = false;
                    }
                    rewardData.Set_isReward();
                    GameData.isPanelOpen = true;
                    panelDailyReward.SetActive(true);

                }
                else
                {
                    // Only the next calendar day carries on the streak, also across a new year.
                    if ((DateTime.Today.AddDays(-1).Year == rewardData.year && DateTime.Today.AddDays(-1).DayOfYear == rewardData.day ))//하루 지난 후
                    {
                       GameData.isPanelOpen = true;
                       panelDailyReward.SetActive(true);
                    }
                    else if (DateTime.Today.Year == rewardData.year && DateTime.Today.DayOfYear == rewardData.day) //다음날이 아닌 경우
                    {
                        GameData.isPanelOpen = false;
                        panelDailyReward.SetActive(false);
                    }
                    else
                    {
                       
                        rewardData.days = 0;
                        for (int i = 0; i < 7; i++)
                        {
                            rewardData.isReward[i] = false;
                        }
                        rewardData.Set_isReward();
                        // Zeroing day and year makes the stored claim date match neither today nor
                        // yesterday until the next claim.
                        rewardData.day = 0;
                        rewardData.year = 0;
                        GameData.isPanelOpen = true;
                        panelDailyReward.SetActive(true);
                    }
                }
            }


           

        }
        if(topSnowNumber!=null)
        topSnowNumber.text = PlayerPrefs.GetInt("SnowTotalNumber",0).ToString();

        // With a pending return to play and a level within the game's total, hearts above 0 reopen
        // the play panel after a delay, and 0 or fewer open the heart panel instead.
        if (Commondata.isGotoPlayPanel && GameDataManager.Instance.getHeartNum() > 0 && GameDataManager.Instance.getLevelNumber() <= Commondata.GameTotalLevelNumber)
        {
            StartCoroutine(RestartGameLoadedLevel());
        }
        else if (Commondata.isGotoPlayPanel && GameDataManager.Instance.getHeartNum() <= 0 && GameDataManager.Instance.getLevelNumber() <= Commondata.GameTotalLevelNumber)
        {
            OpenHeartPanel();
        }

    }
    IEnumerator RestartGameLoadedLevel()
    {
        // The 1 s wait comes before PanelPlay is looked up by name under the "UI Root" object,
        // given its level number and moved in.
        yield return new WaitForSeconds(1.0f);
        GameObject uiRoot = GameObject.Find("UI Root");
        GameObject playPanel = uiRoot.transform.Find("PanelPlay").gameObject;
        
        PanelPlay panelScript = playPanel.GetComponent<PanelPlay>();
        panelScript.setPanelLevelNum();
        panelScript.PlayMoveIn();
    }
    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            // Escape closes every panel in the panel array at once, not only the last one opened.
            if (GameData.isPanelOpen == true)
            {
                for (int i = 0; i < panel.Length; i++)
                {
                    panel[i].gameObject.SetActive(false);
                }
                GameData.isPanelOpen = false;
            }
            else
            {
                backLoadingScene();
            }
        }
    }

    //load_scene
    public void backLoadingScene()
    {
		GameData.isPanelOpen = false;
        SceneManager.LoadScene("LoadScene");
    }

    void playButtonClickEffect()
    {
        audioPlayer.button_click.play_withoutGM(audioPlayer);
    }

    public void openPanelShow()
    {
        playButtonClickEffect();
        GameData.isPanelOpen = true;
        
        panelShow.SetActive(true);
    }

    public void closePanelShow()
    {
        playButtonClickEffect();
        GameData.isPanelOpen = false;
        panelShow.SetActive(false);
        
    }

    public void OpenHeartPanel()
    {
        // The heart panel opens only when hearts are below the maximum.
        if (GameDataManager.Instance.getHeartNum() < ConfigData.maxLife)
        {
            GameData.isPanelOpen = true;
            heartPanel.SetActive(true);
            shieldLayer.SetActive(true);
        }
    }

    public void CloseHeartPanel()
    {
        shieldLayer.SetActive(false);
        heartPanel.SetActive(false);
        GameData.isPanelOpen = false;
    }

    public void OpenShopPanel()
    {
        GameData.isPanelOpen = true;
        shopPanel.SetActive(true);
    }

    public void OpenRatePanel()
    {
        // The same call toggles: it opens the rate panel when hidden and closes it when shown,
        // with different sounds.
        if (!ratePanel.activeSelf)
        {
            GameData.isPanelOpen = true;
            audioPlayer.panel_up.play_withoutGM(audioPlayer);
            ratePanel.SetActive(true);
        }
        else
        {
            GameData.isPanelOpen = false;
            audioPlayer.button_click.play_withoutGM(audioPlayer);
            ratePanel.SetActive(false);
        }
    }

    public void StartRate()
    {
        // The store link is GameData.googleShareUrl followed by this app's identifier, and the
        // record is marked rated right after the page is requested.
        Application.OpenURL (GameData.googleShareUrl + Application.identifier);
        data.isRated = true;
	}

	public void ShowPanelAds()
	{
		GameData.isPanelOpen = true;
		adsPanel.SetActive(true);
	}

	public void closePanelAds()
	{
		GameData.isPanelOpen = false;
		adsPanel.SetActive(false);
	}


    public void playVideo()
    {
        FlurryManager.Instance.CoinsButton();
        ShowOptions options = new ShowOptions();
        // The outcome of the video is delivered to HandleShowResult.
        options.resultCallback = HandleShowResult;
        Advertisement.Show(GameData.unityAdsRewardedVideoZoneId, options);
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished video pays: the ad panel is swapped for adsPanel1, which
            // CloseAdsPanel1 hides 2 s later while clearing isPanelOpen. Skipped and failed views
            // only log.
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded  credits.");
                adsPanel.SetActive(false);
                adsPanel1.SetActive(true);
                StartCoroutine("CloseAdsPanel1");
                GameDataManager.Instance.addConin_Count(200);
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }

    IEnumerator CloseAdsPanel1()
    {
        yield return new WaitForSeconds(2f);
        adsPanel1.SetActive(false);
        GameData.isPanelOpen = false;
    }

    void OnDestroy()
	{
		// Unloads assets no longer referenced when this manager is destroyed, such as on leaving
		// the scene.
		Resources.UnloadUnusedAssets ();
	}

}
