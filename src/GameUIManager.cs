/*
 * Drives the in-level HUD and the end-of-level flow for a match-style board game. It builds the
 * top goal slots from the level's win conditions, turns progress into a fill bar and three stars,
 * and opens the pause, buy-more, win and lose panels. Awake caches the sibling WinningConditions
 * and GameManager components and Start loads the global save record, so almost every other method
 * depends on both having run. When moves or time run out, showBuyMorePanel offers coins or a
 * rewarded video, and both paths resume play through the same sequence of state resets; cancelling
 * ends the game through showLoseAds. Wins store stars, best score and play count in windata, while
 * losing or quitting takes a heart and schedules a refill notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using I2.Loc;
using GameDataEditor;
using UnityEngine.Advertisements;

/// <summary>
/// Awake fetches WinningConditions, GameManager and GEAControlr from this same GameObject, so all
/// three components must sit beside this one; a missing one leaves its cached field null and fails
/// on first use.
/// </summary>
public class GameUIManager : MonoBehaviour {


    /// <summary>
    /// 顶部目标相关
    /// </summary>
    public GameObject[] topTargetGroup;

    [Space(20)]
    public GameObject topMoveScoreTarget;
    public UILabel topMoveTargetSocre;


    [Space(20)]
    public GameObject topTimeScoreTarget;
    public UILabel topTimeTargetSocre;


    [Space(20)]
    public GameObject topTypeTarget;

    [HideInInspector]
    public List<GameObject> grouplist = new List<GameObject>();

    [Space(20)]
    public GameObject topShadowTarget;
    public UILabel topShadowLable;
    public UISprite shadowEnough;

    [Space(20)]
    public GameObject topTreasureTarget;
    public UILabel topTreasureLable;
    public UISprite TreasureEnough;

    [Space(20)]
    public UISprite FillBar;

    public UILabel ScoreLable;

    public UILabel timeleftLable;

    public UILabel moveleftLable;

    public UISprite[] star_on;
    public UILabel combotxt;

    /// <summary>
    /// updateMovedLable shows this when the remaining moves equal exactly 5 and wc.CanPopLeftSteps
    /// is true; no method in this class hides it.
    /// </summary>
    public GameObject zuihouFive;
    /// <summary>
    /// 关卡目标相关
    /// </summary>
    [Space(20)]
    public UISprite[] normalpiece_skin;
    public UISprite randomMonster_skin;
    public UISprite[] Treasure_skin;
    public UISprite shade_skin;
    public UISprite boss_skin;
    public UISprite[] upMonster_skin;
    public UISprite lollipop_skin;
    public UISprite Christmastree_skin;
    public UISprite colorJelly_skin;
    public UISprite specialHV_skin;
    public UISprite specialBoom_skin;
    public UISprite specialRainbow_skin;
    public UISprite silverCoin_skin;
    public UISprite chocolate_skin;

    /// <summary>
    /// 退出游戏panel
    /// </summary>
    public GameObject ExitGamePanel;


    /// <summary>
    /// 暂停panel
    /// </summary>
    public GameObject[] PauseButtons;
    public GameObject[] BGMButtons;
    public GameObject[] SoundButtons;

    /// <summary>
    /// 显示胜利和失败的panel
    /// </summary>
    public GameObject GameWinPanel;
    /// <summary>
    /// showWhiteBG activates an entry by index; hideWhiteBG takes the GameObject itself.
    /// </summary>
    public GameObject[] whiteBG;

    public UILabel currentScore;
    public GameObject GameLosePanel;

    /// <summary>
    /// 购买更多步的界面
    /// </summary>
    public GameObject buyMorePanel;
    public UILabel LoseTypePanelTitle;
    public GameObject VideoButton;
    public GameObject CoinButton;
    public GameObject NoMoreCoin;
    public AudioPlayer audioPlayer;


    public GameObject LevelLabel;
    public UILabel LevelNum;
    public UILabel WinPanel_LevelNum;
    public UILabel LosePanel_LevelNum;

    public UILabel CoinNumLabel;


    //提示
    public GameObject suggest_panel;
    public GameObject TargetBackGroup;



    //暂停、广告
    public GameObject PausePanel;
    public GameObject PanelBG;
    public GameObject targetCompleted;

    private WinningConditions wc;
    private GameManager gm;
    private GEAControlr GEAcontrolr;
    private float currentFill;
    /// <summary>
    /// Captured in Start from this manager's own GameObject scale, not from the combo label;
    /// displayCombo tweens the label between this and newSize, which is 1.5 times it on every axis.
    /// </summary>
    private Vector3 oriScale;
    private Vector3 newSize;
    /// <summary>
    /// Global save record loaded in Start; it carries the music and sound flags, per-level info and
    /// the unlocked level. It stays null if Start returns early, and the sound toggles,
    /// hidePausePanel and windata all read it.
    /// </summary>
    private GDEglobal_dataData data;

    //动画背景
    private AnimationConterol ac;
    public GameObject GirlAnimationPanel;
    public GameObject GirlAndPetsAnimationPanel;
    public GameObject BearAnimationPanel;
    public GameObject BearAndPetAnimationPanel;


    [HideInInspector]
    public UISprite bearlife;
    [HideInInspector]
    public UISprite attack_left;
    [HideInInspector]
    public BearAnimationControl bac;
    [HideInInspector]
    public UILabel attack_left_Label;

    /// <summary>
    /// 通过游戏获取的类型和数量
    /// </summary>
    [HideInInspector]
    public int typeToGet = 0;
    [HideInInspector]
    public List<int> numtogetList;


    //广告相关的

    private GoogleMobileAdBanner banner1;
    /// <summary>
    /// Set true when an interstitial finishes loading and false when one opens.
    /// </summary>
    private bool IsInterstisialsAdReady = false;
    public GameObject PanelAds;
    public GameObject Panelrew;

    //关卡目标的总数
    private int typeTotalCount = 0;
    /// <summary>
    /// Progress toward the goal total. No method in this class changes it; updateScoreLable reads
    /// it to set the fill bar and the stars.
    /// </summary>
    [HideInInspector]
    public int typeCurrentCount = 0;

    //道具panel
    public GameObject RewardPetPanel;
    [HideInInspector]
    public int current_lv_score;

    //bear攻击特效
    public GameObject BearAttackEffect;
    [HideInInspector]
    public Transform BearPos;
    public GameObject[] PropertyText_num;
    public GameObject[] PropertyCoin;
    [HideInInspector]
    public int currentLevel;

    /// <summary>
    /// 更多游戏面板
    /// </summary>
    public GameObject MoreAppPanel;

    /// <summary>
    /// Highest star level reached so far (0 to 3), raised by updateScoreLable and handed to the win
    /// dialog and windata when the win sequence runs.
    /// </summary>
    private int starStatus = 0;    //星星状态 0,1,2,3


    /// <summary>
    /// Goal entries, each a three-int list [kind, index, required]. Kind 1 to 14 picks the skin in
    /// InitTargetPanel; index selects from a skin array, or is -1 for kinds with a single sprite.
    /// Order follows the order of checks in choiceToptargetPanel.
    /// </summary>
    [HideInInspector]
    public List<List<int>> typeList = new List<List<int>>();

    /// <summary>
    /// Drops to 1 frame per second while backgrounded and opens the pause panel, but only during
    /// active play. Any other call, including a pause outside active play, sets the rate back to
    /// 45.
    /// </summary>
    private void OnApplicationPause(bool pause_state)
    {
        if (pause_state == true && gm.gameState == GameState.GameActive)
        {
            //说明挂到后台
            Application.targetFrameRate = 1;
            showPausePanel();

        }
        else
        {
            //说明切回来了
            Application.targetFrameRate = 45;
        }
    }

    void OnDestroy()
    {
        // The ad events are subscribed on the GoogleMobileAd type in initAds; removing the
        // handlers here stops a reloaded scene from stacking a second set and stops callbacks from
        // reaching this destroyed component.
        GoogleMobileAd.OnInterstitialLoaded -= OnInterstisialsLoaded;
        GoogleMobileAd.OnInterstitialOpened -= OnInterstisialsOpen;
        GoogleMobileAd.OnInterstitialClosed -= OnInterstitialClosed;
        GoogleMobileAd.OnAdInAppRequest -= OnInAppRequest;
        Resources.UnloadUnusedAssets();
    }

    // Use this for initialization
    void Awake()
    {

        // Components are cached in Awake because Start already reads gm for the board size and wc
        // for the game flags.
        wc = this.GetComponent<WinningConditions>();
        gm = this.GetComponent<GameManager>();
        GEAcontrolr = this.GetComponent<GEAControlr>();
        ac = FindObjectOfType<AnimationConterol>();

        initAds();

        currentLevel = GameDataManager.Instance.getLevelNumber();

        //init unity ad
        if (!Advertisement.isInitialized)
        {
            // Initialization is guarded so that reloading the level scene does not start Unity Ads
            // again; the second argument turns test mode off.
            Advertisement.Initialize(GameData.unityAdsGameId, false);
        }

    }
    private void initAds()
    {
        // Handlers are attached before the first interstitial is requested so the loaded event
        // cannot be missed.
        GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
        GoogleMobileAd.OnInterstitialOpened += OnInterstisialsOpen;
        GoogleMobileAd.OnInterstitialClosed += OnInterstitialClosed;
        GoogleMobileAd.OnAdInAppRequest += OnInAppRequest;
        GoogleMobileAd.StartInterstitialAd();
        GoogleMobileAd.LoadInterstitialAd();
    }

    private void initBannerAds()
    {
        // The banner is created hidden; because ShowOnLoad is false, only OnBannerLoadedAction can
        // make it visible.
        banner1 = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        if (banner1 != null)
        {
            banner1.OnLoadedAction += OnBannerLoadedAction;
            banner1.ShowOnLoad = false;
        }
    }

    private void OnBannerLoadedAction(GoogleMobileAdBanner banner)
    {
        Debug.Log("banner id:" + banner.id);
        // The handler removes itself so it runs once per banner. The banner is shown only if the
        // pause panel is still open, since play may have resumed before the load finished.
        banner.OnLoadedAction -= OnBannerLoadedAction;

        if (PausePanel.activeSelf)
        {
            banner.Show();
        }
    }

    void OnInterstisialsLoaded()
    {
        IsInterstisialsAdReady = true;
    }

    void OnInterstisialsOpen()
    {
        IsInterstisialsAdReady = false;
    }

    void OnInterstitialClosed()
    {
        // Requests the next interstitial as soon as one closes, so a later win, loss or pause has
        // one queued.
        GoogleMobileAd.LoadInterstitialAd();
    }


    void OnInAppRequest(string productId)
    {
        Debug.Log("In App Request for product Id: " + productId + " received");
        // Every in-app request from the ad network is logged and answered with an UNKNOWN
        // resolution; no purchase is made here.
        GoogleMobileAd.RecordInAppResolution(GADInAppResolution.UNKNOWN);
    }

    /// <summary>
    /// Tries an AdMob interstitial first, then a Unity Ads video, then the more-apps panel. The
    /// panel fallback is capped by the static GameData.ShowMoreAppPanel counter: it shows while the
    /// counter is 0 or 1, so at most twice per process.
    /// </summary>
    void showWinAds()
    {
        if (GoogleMobileAd.IsInterstitialReady)
        {
            GoogleMobileAd.ShowInterstitialAd();
        }
        else if (UnityEngine.Advertisements.Advertisement.IsReady(GameData.unityAdsVideoZoneId))
        {
            UnityEngine.Advertisements.Advertisement.Show(GameData.unityAdsVideoZoneId);
        }
        else
        {
            if (GameData.ShowMoreAppPanel < 2)
            {
                GameData.ShowMoreAppPanel++;
                MoreAppPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same ad chain as showWinAds, but the more-apps fallback has no cap. Afterwards it stops
    /// input, sets the finalizing state, marks the game over and records isBuy 2 before calling
    /// wc.noBuyMoves, ending the level.
    /// </summary>
    void showLoseAds()
    {
        if (GoogleMobileAd.IsInterstitialReady)
        {
            GoogleMobileAd.ShowInterstitialAd();
        }
        else if (UnityEngine.Advertisements.Advertisement.IsReady(GameData.unityAdsVideoZoneId))
        {
            UnityEngine.Advertisements.Advertisement.Show(GameData.unityAdsVideoZoneId);
        }
        else
        {
            MoreAppPanel.SetActive(true);
        }
        gm.canMove = false;
        gm.gameState = GameState.GameFinalizing;
        wc.setIsGameOver(true);
        wc.isBuy = 2;
        wc.noBuyMoves();
    }

    public void VisitVideoContinueGame()
    {
    }
    /// <summary>
    /// Runs the same end-of-game sequence as showLoseAds after closing PanelAds, without showing an
    /// ad.
    /// </summary>
    public void CancelVisitVideoAddMoves()
    {
        PanelAds.SetActive(false);
        gm.canMove = false;
        gm.gameState = GameState.GameFinalizing;
        wc.setIsGameOver(true);
        wc.isBuy = 2;
        wc.noBuyMoves();
    }

    /// <summary>
    /// Plays the rewarded video zone; the outcome arrives later in HandleShowResult, which is the
    /// only place the reward is granted.
    /// </summary>
    public void playVideo()
    {

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(GameData.unityAdsRewardedVideoZoneId, options);
    }

    /// <summary>
    /// Only a finished video grants the reward. Skipped or failed videos just log, leaving
    /// buyMorePanel open and the game stopped, so the player can still pay coins or cancel.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                buyMorePanel.SetActive(false);
                if (wc.noMoreType == 0)
                {
                    //获得5步
                    //括号增加bushu符号
                    moveleftLable.transform.Find("bushu").gameObject.SetActive(true);
                    // Started by name, so the moves are added over time instead of all at once as
                    // in buyMoreConfirm.
                    StartCoroutine("VisitVideoMovesAdded");
                }
                else if (wc.noMoreType == 1)
                {
                    //添加时间
                    wc.TimeGiven += 10;
                }
                else if(wc.noMoreType == 3||wc.noMoreType ==2)
                {
                    // Types 2 and 3 get no extra moves or time; the type is only reset to 0 before
                    // play resumes.
                    wc.noMoreType = 0;
                }
                // The resume sequence matches buyMoreConfirm: mark as bought, allow input, clear
                // the moving counter, set the state to active, clear game over, restart the game,
                // then start routineCheck on wc so that coroutine runs on wc's own object.
                wc.isBuy = 1;
                gm.canMove = true;
                gm.isMoving = 0;
                gm.gameState = GameState.GameActive;
                wc.setIsGameOver(false);
                wc.startThisGame();
                wc.StartCoroutine("routineCheck");
                break;
            case ShowResult.Skipped:

                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:

                Debug.LogError("Video failed to show.");
                break;
        }
    }

    /// <summary>
    /// Adds one move every 0.3 seconds and refreshes the label each time. Example: allowedMoves 20
    /// and gm.moves 20 make the label count 1, 2, 3, 4, 5 over about 1.5 seconds before the bracket
    /// marker is hidden again.
    /// </summary>
    IEnumerator VisitVideoMovesAdded()
    {
        int i = 0;
        while (i < 5)
        {
            i++;
            wc.allowedMoves += 1;
            updateMovedLable(wc.allowedMoves - gm.moves);
            yield return new WaitForSeconds(0.3f);
        }
        moveleftLable.transform.Find("bushu").gameObject.SetActive(false);

    }

    void OnInterstitialLoaded()
    {
        Debug.Log("OnInterstitialLoaded catched with C# Actions usage");
    }

    /// <summary>
    /// Destroys the pause banner if one exists and clears the field, so showPausePanel builds a
    /// fresh one next time.
    /// </summary>
    public void DestroyAdsView()
    {
        if (banner1 != null)
        {
            GoogleMobileAd.DestroyBanner(banner1.id);
            banner1 = null;
        }
    }

    void Start()
    {
        // Without the data record the method returns before building the target panel, positioning
        // the level label or resetting time scale, so the HUD stays uninitialized.
        if (!GDEDataManager.Init("12Animal_data", false))
        {
            Debug.Log("Status: Something went wrong. GDEDataManager was not initialized!");
            return;
        }
        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.global_data_global_item, out data))
        {
            Debug.Log("Status: Something went wrong. Couldn't load Read Scene data!");
            return;
        }

        choiceToptargetPanel();

        // combotxt starts at zero scale so it is invisible until displayCombo runs.
        oriScale = this.gameObject.transform.localScale;
        combotxt.transform.localScale = Vector3.zero;
        newSize = Vector3.Scale(oriScale, new Vector3(1.5f, 1.5f, 1.5f));
        initSoundAndMusicButton();

        LevelNum.text = currentLevel.ToString();

        // Places the level label from the board size using integer division. Example: a 9 by 9
        // board gives x = (4 - 2) * 3 = 6 and y = -4 * 3.2 - 1 + 0 = -13.8; an even height of 8
        // gives the same -13.8 plus 1.5, that is -12.3, because (-8 % 2 + 1) is 1 while (-9 % 2 +
        // 1) is 0.
        LevelLabel.transform.localPosition = new Vector3((gm.boardWidth / 2 - 2) * 3, -gm.boardHeight / 2 * 3.2f - 1 + (-gm.boardHeight % 2 + 1) * 1.5f, 79);

        if (wc.isAttackBearGame)
        {
            // The bear (with the pet, when one is taken) stands in for the girl.
            GirlAnimationPanel.SetActive(false);
            (PetGameData.current_click_pet_ID == -1 ? BearAnimationPanel : BearAndPetAnimationPanel).SetActive(true);
        }
        // The label shows the moves left before the bear attacks; countdonwAttack reads it back as
        // its counter, so it must start at wc.AttackCount.
        if (wc.isAttackBearGame && wc.isHaveAttackCount)
        {
            attack_left.gameObject.SetActive(true);
            attack_left_Label = attack_left.transform.Find("Label").GetComponent<UILabel>();
            attack_left_Label.text = wc.AttackCount.ToString();
        }

        // All three stars start hidden; updateScoreLable uses activeSelf to know which stars have
        // already been earned.
        for (int i = 0; i < 3; i++)
        {
            star_on[i].gameObject.SetActive(false);
        }

        // Tags 1 to 5 map to entries 0 to 4 of PropertyText_num and PropertyCoin.
        for (int i = 1; i < 6; i++)
        {
            changePropertystatus(i);
        }

        updateMovedLable(wc.allowedMoves);
        changeCoinNumLabel();

        // Time.timeScale and the static pause flag outlive scene loads, so a level entered from a
        // paused state would otherwise start frozen.
        Time.timeScale = 1;
        Commondata.pause = false;
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true every frame while the key is held; showPausePanel returns early once the
        // panel is open, so the repeated calls do nothing more.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (gm.gameState == GameState.GameActive)
            {
                showPausePanel();
            }
        }
    }


    /// <summary>
    /// 根据这个类型的数量来创建顶部已知
    /// </summary>
    private void choiceToptargetPanel()
    {
        // Builds one goal entry per enabled goal kind and adds up the required counts. Example:
        // numToGet {0, 12, 0, 8} with no other goals gives entries [1,1,12] and [1,3,8] and a
        // total of 20; zero counts get no slot.
        if (wc.isGetTypesGame)
        {
            for (int i = 0; i < wc.numToGet.Length; i++)
            {
                List<int> Mylist = new List<int>();
                if (wc.numToGet[i] > 0)
                {
                    Mylist.Add(1);
                    Mylist.Add(i);
                    Mylist.Add(wc.numToGet[i]);
                    typeList.Add(Mylist);
                    typeTotalCount += wc.numToGet[i];
                }
            }
        }

        if (wc.isRandomMonsterGame)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(2);
            Mylist.Add(-1);
            Mylist.Add(wc.randomMonsterNeed);
            typeList.Add(Mylist);
            typeTotalCount += wc.randomMonsterNeed;
        }
        if (wc.isTreasureGame)
        {
            for (int j = 0; j < wc.spawnTreasuerType.Length; j++)
            {
                if (wc.spawnTreasuerType[j] > 0)
                {
                    List<int> Mylist = new List<int>();
                    Mylist.Add(3);
                    Mylist.Add(j);
                    Mylist.Add(wc.spawnTreasuerType[j]);
                    typeList.Add(Mylist);
                    typeTotalCount += wc.spawnTreasuerType[j];
                }
            }
        }
        if (wc.isClearShadedGame)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(4);
            Mylist.Add(-1);
            Mylist.Add(wc.shadesRequiredNeed);
            typeList.Add(Mylist);
            typeTotalCount += wc.shadesRequiredNeed;
        }
        // A boss goal always takes one slot with index 1 and a required count of 1.
        if (wc.isBossGame)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(5);
            Mylist.Add(1);
            Mylist.Add(1);
            typeList.Add(Mylist);
            typeTotalCount += 1;
        }
        if (wc.isUpMonsterGame)
        {
            for (int k = 0; k < wc.upMonsterCollected.Length; k++)
            {
                if (wc.upMonsterCollected[k] > 0)
                {
                    List<int> Mylist = new List<int>();
                    Mylist.Add(6);
                    Mylist.Add(k);
                    Mylist.Add(wc.upMonsterCollected[k]);
                    typeList.Add(Mylist);
                    typeTotalCount += wc.upMonsterCollected[k];
                }
            }
        }
        if (wc.isLollipopGame)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(7);
            Mylist.Add(-1);
            Mylist.Add(wc.lollipopNeed);
            typeList.Add(Mylist);
            typeTotalCount += wc.lollipopNeed;
        }

        if (wc.isChristmasTreeGame)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(8);
            Mylist.Add(-1);
            Mylist.Add(wc.christmasTreeRequiredNeed);
            typeList.Add(Mylist);
            typeTotalCount += wc.christmasTreeRequiredNeed;
        }

        if (wc.isColorJellyGame)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(9);
            Mylist.Add(-1);
            Mylist.Add(wc.needColorJelly);
            typeList.Add(Mylist);
            typeTotalCount += wc.needColorJelly;
        }

        if (wc.isCollectSpecialHV)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(10);
            Mylist.Add(-1);
            Mylist.Add(wc.SpecialHVNeed);
            typeList.Add(Mylist);
            typeTotalCount += wc.SpecialHVNeed;
        }

        if (wc.isCollectSpecialBoom)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(11);
            Mylist.Add(-1);
            Mylist.Add(wc.SpecialBoomNeed);
            typeList.Add(Mylist);
            typeTotalCount += wc.SpecialBoomNeed;
        }

        if (wc.isCollectSpecialRainbow)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(12);
            Mylist.Add(-1);
            Mylist.Add(wc.SpecialRainbowNeed);
            typeList.Add(Mylist);
            typeTotalCount += wc.SpecialRainbowNeed;
        }

        if (wc.isCollectSilverCoin)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(13);
            Mylist.Add(-1);
            Mylist.Add(wc.silverCoinNeed);
            typeList.Add(Mylist);
            typeTotalCount += wc.silverCoinNeed;
        }

        if (wc.isCollectChocolate)
        {
            List<int> Mylist = new List<int>();
            Mylist.Add(14);
            Mylist.Add(-1);
            Mylist.Add(wc.chocolateNeed);
            typeList.Add(Mylist);
            typeTotalCount += wc.chocolateNeed;
        }
        // Must run after every entry is added, because the number of entries selects which slot
        // group is activated.
        InitTargetPanel(typeList);
    }

    private void InitTargetPanel(List<List<int>> typeList)
    {
        // topTargetGroup is indexed by goal count minus one: one goal activates the first group,
        // three goals the third. That group needs at least as many child slots as there are goals.
        GameObject go = topTargetGroup[typeList.Count - 1];
        go.SetActive(true);


        // Slots are taken in child order, so the hierarchy order decides which goal appears where.
        foreach (Transform ts in go.transform)
        {
            grouplist.Add(ts.gameObject);
        }

        for (int i = 0; i < typeList.Count; i++)
        {
            GameObject slot = grouplist[i];
            UISprite slotSprite = slot.GetComponent<UISprite>();

            // The typeList parameter hides the field of the same name; choiceToptargetPanel passes
            // that field in.
            var kind = typeList[i][0];
            var index = typeList[i][1];

            if (kind == 1)
            {
                slotSprite.spriteName = normalpiece_skin[index].spriteName;
                changeTopTargetTypeLable(i, wc.numToGet[index]);
            }
            else if (kind == 2)
            {
                slotSprite.spriteName = randomMonster_skin.spriteName;
                changeTopTargetTypeLable(i, wc.randomMonsterNeed);
            }
            else if (kind == 3)
            {
                slotSprite.spriteName = Treasure_skin[index].spriteName;
                changeTopTargetTypeLable(i, wc.spawnTreasuerType[index]);
            }
            else if (kind == 4)
            {
                slotSprite.spriteName = shade_skin.spriteName;
                changeTopTargetTypeLable(i, wc.shadesRequiredNeed);
            }
            else if (kind == 5)
            {
                slotSprite.spriteName = boss_skin.spriteName;
                changeTopTargetTypeLable(i, 1);
            }
            else if (kind == 6)
            {
                slotSprite.spriteName = upMonster_skin[index].spriteName;
                changeTopTargetTypeLable(i, wc.upMonsterCollected[index]);
            }
            else if (kind == 7)
            {
                slotSprite.spriteName = lollipop_skin.spriteName;
                changeTopTargetTypeLable(i, wc.lollipopNeed);
            }
            else if (kind == 8)
            {
                slotSprite.spriteName = Christmastree_skin.spriteName;
                changeTopTargetTypeLable(i, wc.christmasTreeRequiredNeed);
            }
            else if (kind == 9)
            {
                slotSprite.spriteName = colorJelly_skin.spriteName;
                changeTopTargetTypeLable(i, wc.needColorJelly);
            }
            else if (kind == 10)
            {
                slotSprite.spriteName = specialHV_skin.spriteName;
                changeTopTargetTypeLable(i, wc.SpecialHVNeed);
            }
            else if (kind == 11)
            {
                slotSprite.spriteName = specialBoom_skin.spriteName;
                changeTopTargetTypeLable(i, wc.SpecialBoomNeed);
            }
            else if (kind == 12)
            {
                slotSprite.spriteName = specialRainbow_skin.spriteName;
                changeTopTargetTypeLable(i, wc.SpecialRainbowNeed);
            }
            else if (kind == 13)
            {
                slotSprite.spriteName = silverCoin_skin.spriteName;
                changeTopTargetTypeLable(i, wc.silverCoinNeed);
            }
            else if (kind == 14)
            {
                slotSprite.spriteName = chocolate_skin.spriteName;
                changeTopTargetTypeLable(i, wc.chocolateNeed);
            }
        }
    }

    /// <summary>
    /// Index is the slot position in grouplist. Children are named "count" and "enough" for slot 0
    /// and "count N" and "enough N" for slot N. Positive counts update the number; zero or less
    /// swaps the count for the done mark once.
    /// </summary>
    public void changeTopTargetTypeLable(int index, int leftCount)
    {
        if (grouplist.Count <= 0)
        {
            return;
        }
        var slot = grouplist[index];
        GameObject enough;
        if (leftCount > 0)
        {
            UILabel count;
            if (index == 0)
            {
                count = slot.transform.Find("count").GetComponent<UILabel>();
            }
            else
            {
                count = slot.transform.Find("count " + index).GetComponent<UILabel>();
            }
            count.text = leftCount.ToString();
            // In bear-attack levels the count stays hidden and the done mark is never shown.
            if (wc.isAttackBearGame)
            {
                count.gameObject.SetActive(false);
            }
        }
        else
        {
            GameObject count;
            if (index == 0)
            {
                count = slot.transform.Find("count").gameObject;
            }
            else
            {
                count = slot.transform.Find("count " + index).gameObject;
            }

            if (index == 0)
            {
                enough = slot.transform.Find("enough").gameObject;
            }
            else
            {
                enough = slot.transform.Find("enough " + index).gameObject;
            }
            // The activeSelf check makes the swap and the completion sound happen once, even if
            // zero is reported again.
            if (!enough.activeSelf && !wc.isAttackBearGame)
            {
                count.SetActive(false);
                enough.SetActive(true);
                audioPlayer.misssionComplateOne.play_withoutGM(audioPlayer);
            }
        }
    }

    public void updateScoreLable(long score)
    {
        // The three-star threshold is 1.2 times the goal total, truncated. Example: a total of 25
        // gives 30, so stars appear at 10, 20 and 30 collected and the bar is full at 30. A total
        // of 0 returns before even the score text is updated.
        int totle = (int)(typeTotalCount * 1.2f);
        if (totle <= 0)
        {
            return;
        }
        currentFill = (float)typeCurrentCount / totle;
        FillBar.fillAmount = currentFill;
        // The label text must parse as an integer, so it needs a numeric initial value in the
        // scene.
        if (int.Parse(ScoreLable.text) != score)
        {
            ScoreLable.text = score.ToString();
        }

        // Each star checks its own activeSelf, so one large jump in progress can light several
        // stars and play several sounds in the same call.
        if (typeCurrentCount >= totle / 3 && !star_on[0].gameObject.activeSelf)
        {
            starStatus = 1;
            star_on[0].gameObject.SetActive(true);
            audioPlayer.get_OneStar.play_withoutGM(audioPlayer);
        }
        if (typeCurrentCount >= totle * 2 / 3 && !star_on[1].gameObject.activeSelf)
        {
            starStatus = 2;
            star_on[1].gameObject.SetActive(true);
            audioPlayer.get_OneStar.play_withoutGM(audioPlayer);
        }
        if (typeCurrentCount >= totle && !star_on[2].gameObject.activeSelf)
        {
            starStatus = 3;
            star_on[2].gameObject.SetActive(true);
            audioPlayer.get_OneStar.play_withoutGM(audioPlayer);
        }
    }


    /// <summary>
    /// Grows the label to 1.5 times base scale with an elastic ease, shrinks it back, and after a
    /// further second hides it by scaling to zero; the whole display lasts about 1.5 seconds.
    /// </summary>
    public IEnumerator displayCombo(int num)
    {
        combotxt.transform.localScale = Vector3.zero;
        combotxt.text = "Combo" + "\n" + num;
        LeanTween.scale(combotxt.gameObject, newSize, 0.5f).setEase(LeanTweenType.easeOutElastic);
        yield return new WaitForSeconds(0.5f);
        LeanTween.scale(combotxt.gameObject, oriScale, 0.5f).setEase(LeanTweenType.easeOutElastic);
        yield return new WaitForSeconds(1f);
        combotxt.gameObject.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// The float is written with default formatting, so fractional time shows its decimals.
    /// </summary>
    public void updateTimeLable(float timeleft)
    {
        timeleftLable.text = timeleft.ToString();
    }

    /// <summary>
    /// Like the score label, this label must hold a parseable integer; the comparison avoids
    /// rewriting unchanged text.
    /// </summary>
    public void updateMovedLable(int moveleft)
    {

        if (int.Parse(moveleftLable.text) != moveleft)
        {
            moveleftLable.text = moveleft.ToString();
        }
        if (moveleft == 5 && wc.CanPopLeftSteps)
        {
            zuihouFive.SetActive(true);
        }

    }

    /// <summary>
    /// Updates the standalone shadow counter, separate from the grouplist slots; the done mark and
    /// its sound fire once, when the count first reaches zero or less.
    /// </summary>
    public void updateShadesLable(int shadesCount)
    {
        if (shadesCount > 0)
        {
            topShadowLable.text = shadesCount.ToString();
        }
        else
        {
            if (!shadowEnough.gameObject.activeSelf)
            {
                shadowEnough.gameObject.SetActive(true);
                topShadowLable.gameObject.SetActive(false);
                audioPlayer.misssionComplateOne.play_withoutGM(audioPlayer);
            }
        }
    }

    /// <summary>
    /// Same pattern as updateShadesLable for the standalone treasure counter.
    /// </summary>
    public void updateTreasureLable(int treasure)
    {
        if (treasure > 0)
        {
            topTreasureLable.text = treasure.ToString();
        }
        else
        {
            if (!TreasureEnough.gameObject.activeSelf)
            {

                topTreasureLable.gameObject.SetActive(false);
                TreasureEnough.gameObject.SetActive(true);
                audioPlayer.misssionComplateOne.play_withoutGM(audioPlayer);
            }
        }
    }
    /// <summary>
    /// Unpauses if the pause panel froze time, removes the banner, then loads the map.
    /// </summary>
    public void ExitGame()
    {
        audioPlayer.button_click_ok.play();
        if (Time.timeScale == 0)
        {
            Commondata.pause = false;
            Time.timeScale = 1;
        }

        DestroyAdsView();
        TitlePath.isMoved = false;
        // The scene switch takes effect after this call returns, so subtractHeart below still runs
        // and quitting a level costs a heart.
        SceneManager.LoadScene("map");

        //reduce hearts
        subtractHeart();

    }

    /// <summary>
    /// Clears the freeze first so changePauseButtons sees a running time scale and shows the first
    /// pause button.
    /// </summary>
    public void ExitPanelClose()
    {
        if (Time.timeScale == 0)
        {
            Commondata.pause = false;
            Time.timeScale = 1;
        }
        changePauseButtons();
        audioPlayer.button_click_ok.play();
    }

    /// <summary>
    /// Ignored after game over or while already open. It freezes time, builds the banner only if
    /// none exists, and shows an interstitial half the time: Range(0, 2) returns 0 or 1.
    /// </summary>
    public void showPausePanel()
    {
        if (gm.gameState == GameState.GameOver)
        {
            return;
        }

        if (PausePanel.activeSelf)
        {
            return;
        }
        Time.timeScale = 0;
        Commondata.pause = true;
        PausePanel.SetActive(true);
        PanelBG.SetActive(true);
        if (banner1 == null)
        {
            initBannerAds();
        }

        int random = UnityEngine.Random.Range(0, 2);
        if (random == 0)
        {
            GoogleMobileAd.ShowInterstitialAd();
        }


        // canPlay is set back to true after the click sound, and background music is paused with
        // the music flag off while the panel is open.
        audioPlayer.button_click_ok.play();
        audioPlayer.button_click_ok.canPlay = true;
        audioPlayer.bgmPlayer.Pause();
        audioPlayer.enableMusic = false;
    }

    /// <summary>
    /// Undoes showPausePanel: resumes time, hides both panels and destroys the banner.
    /// </summary>
    public void hidePausePanel()
    {
        if (!PausePanel.activeSelf)
        {
            return;
        }
        Time.timeScale = 1;
        Commondata.pause = false;
        PausePanel.SetActive(false);
        PanelBG.SetActive(false);
        if (banner1 != null)
        {
            GoogleMobileAd.DestroyBanner(banner1.id);
            banner1 = null;
        }

        audioPlayer.button_click_ok.play();
        audioPlayer.button_click_ok.canPlay = true;

        // Music resumes only when the saved setting is on, so a choice made in the pause menu
        // carries over into play.
        if (data.isMusicOn)
        {
            audioPlayer.bgmPlayer.Play();
            audioPlayer.enableMusic = true;
        }
    }

    /// <summary>
    /// Shows the first button while time runs and the second while time is frozen.
    /// </summary>
    public void changePauseButtons()
    {
        if (Time.timeScale == 0)
        {
            PauseButtons[0].SetActive(false);
            PauseButtons[1].SetActive(true);
        }
        else
        {
            PauseButtons[0].SetActive(true);
            PauseButtons[1].SetActive(false);
        }
    }

    /// <summary>
    /// Advances the stored level number by one before loading the map. isGotoPlayPanel is true only
    /// when the advanced number equals GameDataManager's current level number.
    /// </summary>
    public void GotoNextLevel()
    {
        DestroyAdsView();
        audioPlayer.button_click_ok.play();
        TitlePath.isMoved = true;
        GameDataManager.Instance.setLevelNumber(GameDataManager.Instance.getLevelNumber() + 1);
        if (GameDataManager.Instance.getCurrentLevelNum() == GameDataManager.Instance.getLevelNumber())
        {
            Commondata.isGotoPlayPanel = true;
        }
        else
        {
            Commondata.isGotoPlayPanel = false;
        }

        SceneManager.LoadScene("map");
    }

    public void CloseWinPanel()
    {
        DestroyAdsView();
        audioPlayer.button_click_canel.play();
        TitlePath.isMoved = false;
        SceneManager.LoadScene("map");
    }
    /// <summary>
    /// Restarting goes through the map scene with isGotoPlayPanel set to true; the level number is
    /// left unchanged.
    /// </summary>
    public void RestartGame()
    {
        DestroyAdsView();
        audioPlayer.button_click_ok.play();
        Commondata.isGotoPlayPanel = true;
        SceneManager.LoadScene("map");
    }

    public void CloseLosePanel()
    {
        DestroyAdsView();
        audioPlayer.button_click_canel.play();
        SceneManager.LoadScene("map");
    }

    
    
    /// <summary>
    /// Entry 0 of each pair is shown when the setting is on and entry 1 when it is off.
    /// </summary>
    public void initSoundAndMusicButton()
    {
        if(data.isMusicOn)
        {
            BGMButtons[0].SetActive(true);
            BGMButtons[1].SetActive(false);
        }
        else
        {
            BGMButtons[0].SetActive(false);
            BGMButtons[1].SetActive(true);
        }

        if(data.isSoundOn)
        {
            SoundButtons[0].SetActive(true);
            SoundButtons[1].SetActive(false);
        }
        else
        {
            SoundButtons[0].SetActive(false);
            SoundButtons[1].SetActive(true);
        }

    }
    public void ToggleBGMOnClick()
    {
        // Both branches call toggleBGM; the branch only decides which button is shown.
        if(data.isMusicOn)
        {
            BGMButtons[0].SetActive(false);
            BGMButtons[1].SetActive(true);
            audioPlayer.toggleBGM();
        }
        else
        {
            BGMButtons[0].SetActive(true);
            BGMButtons[1].SetActive(false);
            audioPlayer.toggleBGM();
        }
        // The flag flips after the buttons are set, so the buttons reflect the value before the
        // click inverted.
        data.isMusicOn = !data.isMusicOn;

        audioPlayer.button_click_select.play();
        audioPlayer.button_click_select.canPlay = true;
        // Music is paused whichever way the toggle went; hidePausePanel restarts it if the new
        // flag is on.
        audioPlayer.bgmPlayer.Pause();
        audioPlayer.enableMusic = false;
    }

    public void ToggleSoundOnClick()
    {
        audioPlayer.button_click_select.play();
        audioPlayer.button_click_select.canPlay = true;
        // Sound effects follow the old value inverted, and then the flag is flipped to match.
        if(data.isSoundOn)
        {
            SoundButtons[0].SetActive(false);
            SoundButtons[1].SetActive(true);
            audioPlayer.enableSoundFX = false;
        }
        else
        {
            SoundButtons[0].SetActive(true);
            SoundButtons[1].SetActive(false);
            audioPlayer.enableSoundFX = true;
        }
        data.isSoundOn = !data.isSoundOn;
    }


    //consumption heart
    //reduce heart after level game over
    private long GetTimeStamp()
    {
        // Whole seconds since the Unix epoch in UTC; the stored heart time uses the same scale.
        return Convert.ToInt64(
            (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    private void subtractHeart()
    {
        // Takes a heart first, then if the refill clock is idle, marked by the stored "0", starts
        // it at the current time.
        GameDataManager.Instance.decrHeartNum();
        long timestamp = GetTimeStamp();
        if (GameDataManager.Instance.getHeartTime().Equals("0"))
        {
            GameDataManager.Instance.setHeartTime(timestamp.ToString());
        }
        // Only below maxLife is a refill notification scheduled.
        if (GameDataManager.Instance.getHeartNum() < ConfigData.maxLife)
        {
            // totalTime is the time to refill every missing heart; lastTime is how long the refill
            // clock has already run, so totalTime - lastTime is the time left until full.
            int totalTime = ConfigData.every_heart_need_time * (ConfigData.maxLife - GameDataManager.Instance.getHeartNum());
            int lastTime = Convert.ToInt32(timestamp - long.Parse(GameDataManager.Instance.getHeartTime()));
            DateTime loseHeartTime = DateTime.Now.AddSeconds(totalTime - lastTime);
            int fullTime;
            // A full time that falls between 20:00 and 08:00 is pushed to 08:00. Example: at 21:30
            // with 3600 s left, loseHeartTime is 22:30, so fullTime = 86400 - 79200 - 1800 - 0 +
            // 28800 + 3600 = 37800 s, which is 08:00 the next morning.
            if (loseHeartTime.Hour >= 20)
            {
                fullTime = (24 * 60 * 60) - (loseHeartTime.Hour * 60 * 60) - (loseHeartTime.Minute * 60) - (loseHeartTime.Second) + (8 * 60 * 60) + (totalTime - lastTime);
            }
            else if (loseHeartTime.Hour < 8)
            {
                // Early-morning case: with loseHeartTime at 03:00, fullTime = 28800 - 10800 plus
                // the time left, which again lands on 08:00.
                fullTime = (8 * 60 * 60) - (loseHeartTime.Hour * 60 * 60) - (loseHeartTime.Minute * 60) - (loseHeartTime.Second) + (totalTime - lastTime);

            }
            else
            {
                fullTime = totalTime - lastTime;
            }
            // Passes the delay in seconds from now.
            NotificationController.main.HeartFullNitificotion(fullTime);
        }
    }

    /// <summary>
    /// Does nothing unless both panels are assigned. On a win, levels 5, 12, 18 and 25 show the
    /// reward panel once, gated by a PlayerPrefs key still at 0, and delay the win panel by 2
    /// seconds; every other win starts it at once.
    /// </summary>
    public void showWinOrLose(bool playwon, long score)
    {
        if (GameWinPanel != null && GameLosePanel != null)
        {
            if (playwon)
            {
                switch (currentLevel)
                {
                    case 5:
                        if (PlayerPrefs.GetInt("pro_one", 0) == 0)
                        {
                            RewardProperty rew_pan_1 = Panelrew.GetComponent<RewardProperty>();
                            rew_pan_1.showRewardPanel(currentLevel);
                            audioPlayer.game_reward.play_withoutGM(audioPlayer);
                            StartCoroutine(WInWaitTime(2f, this.starStatus, score));
                        }
                        else
                        {
                            StartCoroutine(WInWaitTime(0f, this.starStatus, score));
                        }

                        break;
                    case 12:
                        if (PlayerPrefs.GetInt("pro_nine", 0) == 0)
                        {
                            RewardProperty rew_pan = Panelrew.GetComponent<RewardProperty>();
                            rew_pan.showRewardPanel(currentLevel);
                            audioPlayer.game_reward.play_withoutGM(audioPlayer);
                            StartCoroutine(WInWaitTime(2f, this.starStatus, score));
                        }
                        else
                        {
                            StartCoroutine(WInWaitTime(0f, this.starStatus, score));
                        }
                        break;
                    case 18:
                        if (PlayerPrefs.GetInt("pro_h", 0) == 0)
                        {
                            RewardProperty rew_pan = Panelrew.GetComponent<RewardProperty>();
                            rew_pan.showRewardPanel(currentLevel);
                            audioPlayer.game_reward.play_withoutGM(audioPlayer);
                            StartCoroutine(WInWaitTime(2f, this.starStatus, score));
                        }
                        else
                        {
                            StartCoroutine(WInWaitTime(0f, this.starStatus, score));
                        }
                        break;
                    case 25:
                        if (PlayerPrefs.GetInt("pro_v", 0) == 0)
                        {
                            {
                                RewardProperty rew_pan = Panelrew.GetComponent<RewardProperty>();
                                rew_pan.showRewardPanel(currentLevel);
                                audioPlayer.game_reward.play_withoutGM(audioPlayer);
                                StartCoroutine(WInWaitTime(2f, this.starStatus, score));
                            }
                        }
                        else
                        {
                            StartCoroutine(WInWaitTime(0f, this.starStatus, score));
                        }
                        break;
                    default:
                        StartCoroutine(WInWaitTime(0f, this.starStatus, score));
                        break;
                }
            }
            else
            {
                // The lose sound plays only when music is on, and music stays disabled while the
                // lose panel is shown.
                audioPlayer.bgmPlayer.Pause();
                if (data.isMusicOn)
                {
                    audioPlayer.level_lose.play();
                }
                audioPlayer.enableMusic = false;

                FlurryManager.Instance.GameLose(currentLevel);

                GameLosePanel.SetActive(true);
                LosePanel_LevelNum.text = currentLevel.ToString();
                GEAcontrolr.showLoseDialog();
                // A loss costs a heart, the same as quitting through ExitGame.
                subtractHeart();


            }
        }
    }

    /// <summary>
    /// The starStatus parameter hides the field; showWinOrLose passes the field's value at the
    /// moment of the win.
    /// </summary>
    IEnumerator WInWaitTime(float dt, int starStatus, long score)
    {
        if (wc.isAttackBearGame)
        {
            // Bear-level wins are counted before the delay, so the counter is written even if the
            // scene unloads during the wait.
            int beatTimes = PlayerPrefs.GetInt("BeatDragonTimes", 0);
            beatTimes = beatTimes + 1;
            PlayerPrefs.SetInt("BeatDragonTimes", beatTimes);
        }
        yield return new WaitForSeconds(dt);
        // Hides the reward panel even when none was shown.
        RewardProperty rew_pro = Panelrew.GetComponent<RewardProperty>();
        rew_pro.hideRewardPanel();
        audioPlayer.level_win.play();

        FlurryManager.Instance.GameWin(currentLevel);

        GameWinPanel.SetActive(true);
        currentScore.text = score.ToString();
        WinPanel_LevelNum.text = currentLevel.ToString();
        GEAcontrolr.showWinDialog(starStatus);
        // Progress is saved before mission unlocks and the win ads.
        windata(starStatus, score);
        MissionUpdata(currentLevel.ToString());

        showWinAds();
    }
    /// <summary>
    /// The level number is parsed back from the string. Clearing levels 10, 20, 30, 39, 49, 54 or
    /// 57 unlocks missions 0 to 6 in that order; any other level unlocks nothing.
    /// </summary>
    public void MissionUpdata(string LvNum)
    {
        int levelNumber = int.Parse(LvNum);
        //music 
        if (levelNumber == 10)
        {
            GameDataManager.Instance.UnlockMission(0, 1);

        }
        //english
        else if (levelNumber == 20)
        {
            GameDataManager.Instance.UnlockMission(1, 1);

        }
        //science
        else if (levelNumber == 30)
        {
            GameDataManager.Instance.UnlockMission(2, 1);

        }
        //idiom
        else if (levelNumber == 39)
        {
            GameDataManager.Instance.UnlockMission(3, 1);

        }
        //Math
        else if (levelNumber == 49)
        {
            GameDataManager.Instance.UnlockMission(4, 1);

        }
        //Geography
        else if (levelNumber == 54)
        {
            GameDataManager.Instance.UnlockMission(5, 1);

        }
        //History
        else if (levelNumber == 57)
        {
            GameDataManager.Instance.UnlockMission(6, 1);

        }



    }

    /// <summary>
    /// noMoreType chooses the localized title: 0 and 1 share one title, while 2 and 3 each have
    /// their own. Other values leave the title as it was.
    /// </summary>
    public void showBuyMorePanel(int noMoreType)
    {
        audioPlayer.noMoveOrNoTime.play_withoutGM(audioPlayer);
        audioPlayer.panel_up.play_withoutGM(audioPlayer);
        // With an ad ready, the coin and video buttons sit side by side; otherwise the coin button
        // moves to the centre and the video button is hidden.
        if (Advertisement.IsReady())
        {
            VisitVideoContinueGame();
            VideoButton.SetActive(true);
            CoinButton.transform.localPosition = Vector3.left * 90 + Vector3.down * 120;
            VideoButton.transform.localPosition = Vector3.right * 110 + Vector3.down * 120;


        }
        else
        {
            CoinButton.transform.localPosition = Vector3.down * 155;
            VideoButton.SetActive(false);
        }
        if (noMoreType == 0 || noMoreType == 1)
        {
            if (LoseTypePanelTitle != null)
            {
                LoseTypePanelTitle.GetComponent<Localize>().SetTerm("No More Moves !", null);
            }
        }
        else if (noMoreType == 2)
        {
            if (LoseTypePanelTitle != null)
            {
                LoseTypePanelTitle.GetComponent<Localize>().SetTerm("The monster won", null);
            }
        }
        else if (noMoreType == 3)
        {
            if (LoseTypePanelTitle != null)
            {
                LoseTypePanelTitle.GetComponent<Localize>().SetTerm("The timeboom is triggered!", null);
            }
        }
        buyMorePanel.SetActive(true);
    }

    /// <summary>
    /// Declining the offer ends the level through showLoseAds.
    /// </summary>
    public void buyMoreCanel()
    {
        audioPlayer.button_click_canel.play();
        buyMorePanel.SetActive(false);
        showLoseAds();

    }

    public void buyMoreConfirm()
    {

        audioPlayer.button_click_ok.play();
        // Without enough coins only the no-coin notice opens; the buy-more panel stays up and no
        // state changes.
        if (Commondata.coin_count < Constants.buy_movetime_need_coin)
        {
            NoMoreCoin.SetActive(true);
        }
        else
        {
            audioPlayer.coin_use.play();
            buyMorePanel.SetActive(false);

            // Paying adds 5 moves at once for type 0 or 10 seconds for type 1; types 2 and 3 only
            // reset the type to 0.
            if (wc.noMoreType == 0)
            {
                wc.allowedMoves += 5;
                updateMovedLable(wc.allowedMoves - gm.moves);
            }
            else if (wc.noMoreType == 1)
            {
                //添加时间
                wc.TimeGiven += 10;
            }
            else if (wc.noMoreType == 3 || wc.noMoreType == 2)
            {
                wc.noMoreType = 0;
            }
            // Coins are spent through GameDataManager with a negative amount and the label is
            // refreshed before play resumes in the same order as HandleShowResult.
            GameDataManager.Instance.addConin_Count(-Constants.buy_movetime_need_coin);
            changeCoinNumLabel();
            wc.isBuy = 1;
            gm.canMove = true;
            gm.isMoving = 0;
            gm.gameState = GameState.GameActive;
            wc.setIsGameOver(false);
            wc.startThisGame();
            wc.StartCoroutine("routineCheck");
        }
    }

    //存储数据
    public void windata(int starStatus, long score)
    {
        // Per-level info is a three-int list [stars, best score, play count] at index level - 1 in
        // both GameData and the save record; both copies are written for each field.
        int level = currentLevel;
        setThroughFiveConsecutiveNumber(level);
        int starnum = 0;
        int maxscore = 0;
        int levelTime = 1;
        // SnowTotalNumber is a running total of stars earned across all levels.
        int snowNum = PlayerPrefs.GetInt("SnowTotalNumber", 0);
        // A level with saved info gets its play count raised by one; a level without info gets a
        // new [0, 0, 1] entry appended, which assumes it is the next index in the list.
        if (data.level_infos.Count > level - 1)
        {
            List<int> li = data.level_infos[level - 1];
            starnum = li[0];
            maxscore = li[1];
            levelTime = li[2] + 1;

        }
        else
        {
            List<int> li = new List<int>();
            li.Add(starnum);
            li.Add(maxscore);
            li.Add(levelTime);
            GameData.level_infos.Add(li);
            data.level_infos.Add(li);
            TitlePath.isMoved = true;
        }
        //静态变量的赋值
        GameData.LevelPlayTime = levelTime;
        GameData.level_infos[level - 1][2] = levelTime;
        data.level_infos[level - 1][2] = levelTime;

        //记录星星数,星星只增不减
        if (starStatus > starnum && starStatus <= 3)
        {
            // Stars only ever go up: a replay with fewer or equal stars leaves them unchanged.
            GameData.level_infos[level - 1][0] = starStatus;
            data.level_infos[level - 1][0] = starStatus;

            switch (starStatus)
            {
                case 1:
                    GameDataManager.Instance.addConin_Count(0);
                    break;
                case 2:

                    switch (starnum)
                    {
                        case 0:
                            GameDataManager.Instance.addConin_Count(0);
                            break;
                        case 1:
                            GameDataManager.Instance.addConin_Count(0);
                            break;
                    }
                    break;
                case 3:
                    switch (starnum)
                    {
                        case 0:
                            GameDataManager.Instance.addConin_Count(0);
                            break;
                        case 1:
                            GameDataManager.Instance.addConin_Count(0);
                            break;
                        case 2:
                            GameDataManager.Instance.addConin_Count(0);
                            break;
                    }
                    break;
                default:
                    break;
            }

            // Only the gain is added. Example: a level first cleared with 1 star and replayed with
            // 3 adds 2 to SnowTotalNumber.
            PlayerPrefs.SetInt("SnowTotalNumber", snowNum + starStatus - starnum);
        }

        // The score is converted to int, which throws if it is above int.MaxValue.
        current_lv_score = System.Convert.ToInt32(score);
        if (score > maxscore)
        {
            GameData.level_infos[level - 1][1] = System.Convert.ToInt32(score);
            data.level_infos[level - 1][1] = System.Convert.ToInt32(score);
            maxscore = System.Convert.ToInt32(score);
        }

        // Saves the per-level list after all three fields are updated.
        data.Set_level_infos();

        //记录解锁的最大关卡
        if (data.level_num + 1 <= level)
        {
            // Raises the unlocked level only when this level is at least one above the saved
            // level_num.
            GameDataManager.Instance.setLevelNum(level);
        }

        // Leaderboards are submitted on every win, even when nothing improved.
        Singleton<SubmitAchievement>.Instance.Leaderboards();

    }


    public void startGame()
    {
        wc.startThisGame();
    }


    public void makeAinmationIdle()
    {
        // In bear-attack levels the girl panel is hidden in Start, so the girl animations are
        // skipped.
        if (!wc.isAttackBearGame)
        {
            ac.AnimationStateMachine(GirlAnimaitonState.Idle);
        }
    }
    public void makeAinmationWin()
    {
        if (!wc.isAttackBearGame)
        {
            ac.AnimationStateMachine(GirlAnimaitonState.Win);
        }

    }

    public void makeAinmationWinOnce()
    {
        if (!wc.isAttackBearGame)
        {
            ac.AnimationStateMachine(GirlAnimaitonState.WinOnec);
        }
    }



    /// <summary>
    /// Each call creates a new copy of the suggestion panel; the caller owns it and must remove it.
    /// </summary>
    public GameObject CreateSuggest()
    {
        return GameObject.Instantiate(suggest_panel);
    }

    /*****************阿里相关动画************/
    public void makeBearAnimationIdle()
    {
        bac.AnimationStateMachine(BearAnimationState.Idle);
    }
    public void makeBearAnimationHit()
    {
        bac.AnimationStateMachine(BearAnimationState.HIT);
    }
    public void makeBearAnimationAttack()
    {
        bac.AnimationStateMachine(BearAnimationState.ATTACK);
    }

    public void hideBearAndUI()
    {
        bac.gameObject.SetActive(false);
    }




    //获取特定图片的顶部UI坐标
    /// <summary>
    ///获取特定图片的顶部UI坐标
    /// </summary>
    /// <returns>返回找到的在顶部摆放需要消除bear的精灵</returns>
    public GameObject getSlotUIPostion(string spriteName)
    {

        // Returns the first slot whose sprite name contains the given text as a substring, so a
        // short name can match a longer one; returns null if none match.
        foreach (GameObject go in grouplist)
        {
            UISprite sp = go.GetComponent<UISprite>();
            if (sp.spriteName.Contains(spriteName))
            {
                return go;
            }
        }

        //默认返回null
        return null;
    }


    public void showWhiteBG(int index)
    {
        whiteBG[index].SetActive(true);
    }


    public void hideWhiteBG(GameObject go)
    {

        go.SetActive(false);

    }

    public void showTargetComplete()
    {
        // The bracket marker on the moves label is shown only when moves remain.
        if (int.Parse(moveleftLable.text) != 0)
        {
            moveleftLable.transform.localScale = new Vector3(1, 1, 1);
            moveleftLable.transform.Find("bushu").gameObject.SetActive(true);

        }
        targetCompleted.SetActive(true);
    }

    public void targetmoveout()
    {

    }


    /// <summary>
    /// Sets the health bar to the current to total ratio; returns if no health bar is assigned.
    /// </summary>
    public void updateBearLife(float totalLife, float currentLife)
    {
        if (bearlife == null)
        {
            return;
        }
        bearlife.fillAmount = currentLife / totalLife;
    }
    /// <summary>
    /// The attack label doubles as the counter. Example with AttackCount 3: the label goes 3, 2, 1,
    /// and the next call reaches 0, fires the attack and shows 3 again.
    /// </summary>
    public void countdonwAttack()
    {
        int movesToAttack = int.Parse(attack_left_Label.text);
        movesToAttack--;
        if (movesToAttack == 0)
        {
            makeBearAnimationAttack();
            Bear_Attack();
            movesToAttack = wc.AttackCount;
        }
        attack_left_Label.text = movesToAttack.ToString();
    }

    public void Bear_Attack()
    {
        int x, y;
        bool start = false;
        while (!start)
        {
            // Range with ints excludes the upper bound, so only interior cells from 1 to size - 2
            // are tried, repeating until one holds a BasicPanel.
            x = UnityEngine.Random.Range(1, gm.boardWidth - 1);
            y = UnityEngine.Random.Range(1, gm.boardHeight - 1);
            if (gm.board[x, y].panel.pnd is BasicPanel)
            {
                start = true;
                // The cell's world position goes through the main camera to screen space, then
                // through the UI camera back into world space, so the effect flies in the UI layer
                // to where the cell appears.
                Vector3 point = Camera.main.WorldToScreenPoint(gm.board[x, y].position);
                point.z = 0;
                Vector3 target = UICamera.currentCamera.ScreenToWorldPoint(point);

                GameObject go;
                // The effect comes from the Particles pool when pooling is on; destroyAttackEnd
                // returns it the same way.
                if (gm.usingPoolManager)
                {
                    go = PathologicalGames.PoolManager.Pools["Particles"].Spawn(BearAttackEffect.transform).gameObject;
                }
                else
                {
                    go = Instantiate(BearAttackEffect);
                }
                // iTween passes this table to attackend, which reads the effect and the target
                // cell from the "go", "x" and "y" keys.
                Hashtable hs = new Hashtable();
                hs.Add("go", go);
                hs.Add("x", x);
                hs.Add("y", y);


                go.transform.position = BearPos.transform.position;
                // Flies from the bear's position at speed 1.5, and when it finishes calls
                // attackend on this object.
                iTween.MoveTo(go, iTween.Hash("position", target, "speed", 1.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "attackend", "oncompletetarget", this.gameObject, "oncompleteparams", hs));
            }
        }

    }
    void attackend(Hashtable hs)
    {
        GameObject go = (GameObject)hs["go"];
        int x = (int)hs["x"];
        int y = (int)hs["y"];
        StartCoroutine(destroyAttackEnd(go));

        // Changes the hit cell's panel type once the effect arrives, not when the attack starts.
        gm.board[x, y].panel.setType(gm.panelTypes[4], 3, 0);

    }


    /// <summary>
    /// Waits half a second so the effect can finish before it is despawned or destroyed.
    /// </summary>
    IEnumerator destroyAttackEnd(GameObject go)
    {
        yield return new WaitForSeconds(0.5f);
        if (gm.usingPoolManager)
        {
            PathologicalGames.PoolManager.Pools["Particles"].Despawn(go.transform);
        }
        else
        {
            Destroy(go);
        }
    }

    //改变道具数量后改变panel上道具的显示
    public void changePropertystatus(int propertyTag)
    {
        // Tags 1 to 5 select the counts of five items in PropertyData; any other tag shows 0, and
        // tag 0 or below fails on the array index.
        GameObject go = PropertyText_num[propertyTag - 1].transform.Find("Text").gameObject;
        TextMesh tm = go.GetComponent<TextMesh>();
        int count = 0;
        switch (propertyTag)
        {
            case 1:
                count = PropertyData.property_num_ref;
                break;
            case 2:
                count = PropertyData.property_num_one;
                break;
            case 3:
                count = PropertyData.property_num_nine;
                break;
            case 4:
                count = PropertyData.property_num_h;
                break;
            case 5:
                count = PropertyData.property_num_v;
                break;
            default:
                break;
        }
        // The Text mesh must already hold an integer, since it is parsed before comparing.
        if (int.Parse(tm.text) != count)
        {
            tm.text = string.Empty + count;
        }
        // With none left, the coin price replaces the count.
        if (count > 0)
        {
            PropertyCoin[propertyTag - 1].SetActive(false);
            PropertyText_num[propertyTag - 1].SetActive(true);
        }
        else
        {
            PropertyCoin[propertyTag - 1].SetActive(true);
            PropertyText_num[propertyTag - 1].SetActive(false);
        }


    }

    //金币发生变化修改 coinnumber 段落
    public void changeCoinNumLabel()
    {
        // Rebuild after every change to Commondata.coin_count, since the label is not refreshed on
        // its own.
        CoinNumLabel.text = getCoinNumberFont();
    }

    /// <summary>
    /// Formats coins with comma thousands separators and zero-padded groups. Examples: 999 gives
    /// "999", 1005 gives "1,005", 1234567 gives "1,234,567" and 2000050 gives "2,000,050".
    /// </summary>
    public string getCoinNumberFont()
    {
        int coins = Commondata.coin_count;
        if (coins / 1000 == 0)
        {
            return coins.ToString();
        }
        else if (coins / 1000000 == 0)
        {
            // Zero-padding keeps each group three digits wide.
            int hundred = coins % 1000;
            string strhundred;
            if (hundred < 10)
            {
                strhundred = "00" + hundred;
            }
            else if (hundred < 100)
            {
                strhundred = "0" + hundred;
            }
            else
            {
                strhundred = hundred.ToString();
            }
            return (coins / 1000 + "," + strhundred);
        }
        else
        {
            int thosand = (coins % 1000000) / 1000;
            string strthosand;
            if (thosand < 10)
            {
                strthosand = "00" + thosand;
            }
            else if (thosand < 100)
            {
                strthosand = "0" + thosand;
            }
            else
            {
                strthosand = thosand.ToString();
            }

            int hundred = (coins % 1000000) % 1000;
            string strhundred;
            if (hundred < 10)
            {
                strhundred = "00" + hundred;
            }
            else if (hundred < 100)
            {
                strhundred = "0" + hundred;
            }
            else
            {
                strhundred = hundred.ToString();
            }
            return (coins / 1000000 + "," + strthosand + "," + strhundred);
        }
    }

    //记录连续通过五个关卡的数量
    public void setThroughFiveConsecutiveNumber(int level)
    {
        // Stores the run of consecutively cleared levels as a comma-separated string. Example:
        // "3,4" and level 5 give "3,4,5"; level 7 instead resets it to "7".
        string story = PlayerPrefs.GetString("PassFiveLevel", string.Empty);
        int _length = 0;
        if (story != string.Empty)
        {
            string[] infoarry = story.Split(',');
            _length = infoarry.Length;
            // Only the last entry is compared, so the stored run must always end with a parseable
            // level number.
            int lastLevel = int.Parse(infoarry[_length - 1]);
            if (level - lastLevel == 1)
            {
                story = story + ",";
                story = story + level;
                _length = _length + 1;
            }
            else
            {
                // Any win that is not exactly one above the last level starts a new run, including
                // replaying the same level.
                story = "" + level;
                _length = 1;
            }
        }
        else
        {
            story = "" + level;
            _length = 1;
        }
        PlayerPrefs.SetString("PassFiveLevel", story);
    }
}
