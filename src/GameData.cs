/*
 * Holds game-wide settings and state as static fields that any code can read and write. These
 * cover sound flags, mission costs and unlock levels, pet names, levels that show pet ads, invite
 * coin amounts, share URLs, social and ad identifiers, friend lists and level info.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameData {


    //静音设置
    public static bool Music_state;
    public static bool Sound_state;


    public static List<int> GetMissionReward;

    /// <summary>
    /// Returns true only when an EventSystem exists and the pointer is over a UI object. With no
    /// EventSystem it returns false instead of dereferencing null.
    /// </summary>
    public static bool IsMouseOveUGUI
    {
        get
        {
            if (UnityEngine.EventSystems.EventSystem.current == null)
            {
                return false;
            }
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public static bool rewardPanel = false;

    public static bool show_room = false;

    //任务系统变量
    public static List<int> UnlockMissionCoin = new List<int>() { 1000, 1000, 1000, 1200, 1400, 1400, 2000 };
    /// <summary>
    /// UnlockMissionCoin, MissionStartOrNot and MissionLockNeedLevel each hold seven entries.
    /// MissionLockOrNot starts null and has to be assigned before use.
    /// </summary>
    public static List<int> MissionStartOrNot = new List<int>() { 0, 0, 0, 0, 0, 0, 0 };
    public static List<int> MissionLockOrNot;
    public static List<int> MissionLockNeedLevel = new List<int>() { 10, 20, 30, 39, 47, 54, 59 };



    public static bool showRatePanel = false;

    //当前选择的级别
    public static int current_lv = 255;

    //当前选择的退出动画	
    public static int current_exit_animation = 0;

    //游戏时间
    public static int LevelPlayTime = 0;

    //宠物名字
    public static List<string> PetName = new List<string>() { "Ernest", "Gavin", "Felix", "Ramya", "Luther", "Posy", "Ivan", "Orenda", "Nissa", "Tesia", "Hubery" };

    //宠物广告等级
    public static List<int> PetAdsShowLevel = new List<int>() {
        17, 
        19, 
        28, 
        31,  
        43, 
        47, 
        48, 
        51, 
        55, 
        57, 
        61, 
        64, 
        65, 
        75, 
        77, 
        78,
        81,
        87,
        91,
        99
    };

    //判定某关是否显示宠物 ture代表为显示宠物 false代表不显示宠物
    public static bool petAds = false;

    public static int coinBonusInvite = 30;

    public static int coinMaxInvite = 300;


    //Share URLs
    public static string googleShareUrl = "https://play.google.com/store/apps/details?id=";
    public static string IOSShareUrl = "https://itunes.apple.com/app/idYOUR_IOS_APP_ID";

    public static bool isPanelOpen = false;

    //FaceBook
    public const string appid = "YOUR_FACEBOOK_APP_ID";

    //user data下载到本地的数据
    public static string MyFbId;    
    /// <summary>
    /// The friend id, name and score arrays start null; nothing in this class sets their lengths.
    /// </summary>
    public static string[] friends_id;	    //根据ID获取分数和名字的时候需要用到
    public static string[] friends_name;
    public static int[] friends_score;

    //用于主界面的显示数据
    public static string[] friends_name_score_rank;
    public static string[] friends_id_score_rank;

    //广告变量
    public static int AdsNumber = 1;
    public static int AdsShowTime = 1;
    public static int ShowMoreAppPanel = 0;
    public static string unityAdsGameId = "YOUR_UNITY_ADS_GAME_ID";
    public static string unityAdsVideoZoneId = "defaultZone";
    public static string unityAdsRewardedVideoZoneId = "rewardedVideoZone";

    //根据数据库内容初始化的数据
    public static List<List<int>> level_infos = null;

    public static bool isFirstLoadGame = true;

    //是否为测试服务器
    public static bool IsTest = false;
}
