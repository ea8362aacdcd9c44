/*
 * Static state shared across the pet and menu screens: page and exit flags used by MainButton, the
 * selected and shown pet ids, per-pet lists that start null, and fixed tables of skill values.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetGameData {
    /// <summary>
    /// True while the exit dialog is open; MainButton.Exit_game uses it to choose between opening
    /// and closing the dialog.
    /// </summary>
    public static bool exit_game = false;
    /// <summary>
    /// -1 means no pet is picked; in that case PetRoomScript shows its index-11 object and
    /// PetInfoManager falls back to pet 0.
    /// </summary>
    public static int current_click_pet_ID = -1;
    public static  int current_show_pet_id = 0;
    public static int current_show_pet_skill = 1;
    public const string RewardPet_Lv10 = "RewardPet_Lv10";
    public const string RewardPet_Lv50 = "RewardPet_Lv50";
    /// <summary>
    /// AllPetsLv, PetUpdateLvNeedCoin, PetUnlockOrNot and FirstTakePet start null and must be
    /// assigned before PetInfoLevel, PetDataManager, PetInfoManager or PetRoomScript read them.
    /// </summary>
    public static List<int> AllPetsLv;
    public static List<int> PetUpdateLvNeedCoin;
    public static List<int> PetUnlockOrNot;
    public static List<int> FirstTakePet;
    /// <summary>
    /// Each skill table holds ten entries; some rise and some fall, for example Pet2Skill goes from
    /// 40 down to 30.
    /// </summary>
    public static List<int> Pet1Skill = new List<int> { 30, 32, 34, 36, 39, 41, 43, 45, 47, 50 };
    public static List<int> Pet2Skill = new List<int> { 40, 39, 38, 37, 36, 35, 34, 33, 32, 30 };
    public static List<int> Pet4Skill = new List<int> { 200, 210, 220, 230, 245, 255, 265, 275, 285, 300 };
    public static List<int> Pet5Skill_1 = new List<int> { 150, 170, 190, 210, 240, 260, 280, 300, 320, 350 };
    public static List<int> Pet5Skill_2 = new List<int> { 150, 150, 150, 150, 150, 145, 140, 135, 130, 125 };
    public static List<int> Pet6Skill_1 = new List<int> { 50, 51, 52, 53, 54, 55, 56, 57, 58, 60 };
    public static List<int> Pet6Skill_2 = new List<int> { 40, 40, 40, 40, 40, 42, 44, 46, 48, 50 };
    public static List<int> Pet7Skill_1 = new List<int> { 40, 39, 38, 37, 36, 35, 34, 33, 32, 30 };
    public static List<int> Pet7Skill_2 = new List<int> { 200, 200, 200, 200, 200, 220, 240, 260, 280, 300 };
    public static List<int> Pet8Skill_1 = new List<int> { 30, 32, 34, 36, 39, 41, 43, 45, 47, 50 };
    public static List<int> Pet8Skill_2 = new List<int> { 150, 150, 150, 150, 150, 145, 140, 135, 130, 125 };
    public static List<int> Pet9Skill_1 = new List<int> { 30, 32, 34, 36, 39, 41, 43, 45, 47, 50 };
    public static List<int> Pet9Skill_2 = new List<int> { 40, 40, 40, 40, 40, 38, 36, 34, 32, 30 };
    public static List<int> Pet10Skill_1 = new List<int> { 40, 38, 36, 34, 32, 30, 28, 26, 24, 20 };
    public static List<int> Pet10Skill_2 = new List<int> { 200, 200, 200, 200, 200, 210, 220, 230, 240, 250 };
    public static List<int> Pet10Skill_3 = new List<int> { 50, 50, 50, 50, 50, 50, 50, 50, 60, 70 };
    public static List<int> Pet11Skill_1 = new List<int> { 150, 140, 130, 120, 110, 100, 90, 80, 70, 60 };
    public static List<int> Pet11Skill_2 = new List<int> { 50, 50, 50, 50, 50, 50, 55, 60, 65, 70 };
    public static List<int> Pet11Skill_3 = new List<int> { 350, 350, 350, 350, 350, 350, 350, 350, 360, 370 };
    public static int BuyRandomPetId = 0;
    /// <summary>
    /// Current menu page: 0 is the main panel and 1 the level panel. PlayButton sets 1, and
    /// Back_MainPanel steps it down by one.
    /// </summary>
    public static int CurrentPageStay = 0;
}
