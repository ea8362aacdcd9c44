/*
 * Keeps the game's saved data in memory and mirrors it into static holders (PropertyData,
 * Commondata, PetGameData, GameData, Guidedata) that other code reads. Awake loads five Game Data
 * Editor records and then calls initData to copy their values into those holders. After that, each
 * setter writes both the record and its static mirror, so the two stay in step. List fields are
 * changed one element at a time and then passed to the record's Set_ method. Every accessor
 * depends on Awake having loaded all five records first.
 */
using UnityEngine;
using GameDataEditor;

public class GameDataManager : MonoBehaviour
{


    /// <summary>
    /// Set in Awake before anything is loaded. LevelSceneLoadingMap.Awake reads it, so this object
    /// must already exist when a level map scene starts.
    /// </summary>
    public static GameDataManager Instance;

    private GDEglobal_dataData data;
    private GDEPets_DataData Petdata;
    private GDEGuide_DataData guidedata;
    private GDEMission_dataData MissionData;
    private GDEdailyreward_default_dailyData rewardData;

    public static int banner_id = 0;

    // Use this for initialization
    void Awake()
    {
        // Only the first instance survives and persists across scene loads. Later copies destroy
        // themselves before touching any data.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);
        // Each load step returns early on failure and skips initData. When that happens the static
        // mirrors keep their defaults, and later calls that use an unloaded record fail.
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
        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.Pets_Data_PetsDatas, out Petdata))
        {
            Debug.Log("Status: Something went wrong. Couldn't load Read Scene data!");
            return;
        }
        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.Guide_Data_GuideDatas, out guidedata))
        {
            Debug.Log("Status: Something went wrong. Couldn't load Read Scene data!");
            return;
        }
        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.Mission_data_Get_Mission_Reward, out MissionData))
        {
            Debug.Log("Status: Something went wrong. Couldn't load Read Scene data!");
            return;
        }
        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.dailyreward_default_daily_rewardData, out rewardData))
        {
            Debug.Log("Status: Something went wrong. Couldn't load Read Scene data!");
            return;
        }
        Instance.initData();
    }

    /// <summary>
    /// Copies loaded values into the static mirrors. cleanAllData calls it again after resetting
    /// the records, so it must set every mirror that a reset can change.
    /// </summary>
    void initData()
    {
        PropertyData.property_num_one=data.property_num_one;
        PropertyData.property_num_nine=data.property_num_nine;
        PropertyData.property_num_h=data.property_num_h;
        PropertyData.property_num_v=data.property_num_v;
        PropertyData.property_num_ref=data.property_ref;

        Commondata.coin_count = data.coin_count;
        Commondata.HeartNumber = data.heart_num;

        //打开-查看-宠物Panel  没有 0 or 1 (-1) Unity GameObject id (1-9)
        PetGameData.current_click_pet_ID = Petdata.currentPetId;
        // A currentPetId of -1 leaves current_show_pet_id unchanged, while current_click_pet_ID
        // still receives the -1.
        if (Petdata.currentPetId != -1)
        {
            //打开游戏显示那只宠物
            PetGameData.current_show_pet_id = Petdata.currentPetId;

        }
        PetGameData.AllPetsLv=Petdata.allPetsLv;
        PetGameData.PetUnlockOrNot = Petdata.petUnlockOrNot;
        PetGameData.PetUpdateLvNeedCoin = Petdata.petUpdateLvNeedCoin;
        PetGameData.FirstTakePet = Petdata.FirstTakePet;

        GameData.Music_state = data.isMusicOn;
        GameData.Sound_state = data.isSoundOn;

        GameData.GetMissionReward = MissionData.GetMissionReward;
        GameData.MissionLockOrNot = MissionData.MissionLockOrNot;

        Guidedata.guide_and_level = guidedata.guide_level;
        Guidedata.guide_is_select_cookit = guidedata.guide_select_cookit;
        Guidedata.guide_is_select_snow = guidedata.guide_select_snow;
        Guidedata.guide_is_select_spin = guidedata.guide_select_spin;

        GameData.level_infos = data.level_infos;
    }

    /// <summary>
    /// Adds num, which may be negative, and floors the result at zero. For example, 2 + (-5) gives
    /// -3, which is stored as 0. The next three methods follow the same pattern.
    /// </summary>
    public void addPropertyNumOne(int num)
    {
        data.property_num_one += num;
        if(data.property_num_one<0)
        {
            data.property_num_one = 0;
        }
        PropertyData.property_num_one=data.property_num_one;
        
    }

    public void addPropertyNumNine(int num)
    {
        data.property_num_nine += num;
        if(data.property_num_nine<0)
        {
            data.property_num_nine =0;
        }
        PropertyData.property_num_nine=data.property_num_nine;
    }

    public void addPropertyNumH(int num)
    {
        data.property_num_h += num;
        if (data.property_num_h < 0)
        {
            data.property_num_h = 0;
        }
        PropertyData.property_num_h=data.property_num_h;
    }

    public void addPropertyNumV(int num)
    {
        data.property_num_v += num;
        if (data.property_num_v < 0)
        {
            data.property_num_v = 0;
        }
        PropertyData.property_num_v=data.property_num_v;
    }

    /// <summary>
    /// The record field is property_ref, but its mirror is PropertyData.property_num_ref.
    /// </summary>
    public void addPropertyNumRef(int num)
    {
        data.property_ref += num;
        if (data.property_ref < 0)
        {
            data.property_ref = 0;
        }
        PropertyData.property_num_ref=data.property_ref;
    }

    /// <summary>
    /// Unlike the property adders, the coin total has no floor, so a large negative num can leave
    /// it below zero.
    /// </summary>
    public void addConin_Count(int num)
    {
        data.coin_count += num;
        Commondata.coin_count = data.coin_count;
    }
    
    /// <summary>
    /// The parameter order is coins, ref (r), one (o), nine (n), h, v. Ref comes second, which
    /// differs from the order of the assignments below.
    /// </summary>
    public void SyncData(int coins,int r,int o, int n, int h, int v)
    {
        data.coin_count = coins;
        Commondata.coin_count = data.coin_count;
        data.property_num_one = o;
        PropertyData.property_num_one = data.property_num_one;
        data.property_num_nine = n;
        PropertyData.property_num_nine = data.property_num_nine;
        data.property_num_h = h;
        PropertyData.property_num_h = data.property_num_h;
        data.property_num_v = v;
        PropertyData.property_num_v = data.property_num_v;
        data.property_ref = r;
        PropertyData.property_num_ref = data.property_ref;
    }

    /// <summary>
    /// Rebuilds the level list from one digit per level, giving each entry the form [digit, 100,
    /// 1]. For example, the chars '3','0','2' give [[3,100,1],[0,100,1],[2,100,1]]. A char that is
    /// not a digit makes int.Parse throw partway through, after the list has already been replaced.
    /// </summary>
    public void SyncLevelData(char[] scores)
    {
        data.level_infos.Clear();
        data.level_infos=new System.Collections.Generic.List<System.Collections.Generic.List<int>>(scores.Length);
        for(int i=0;i< scores.Length;i++)
        {
            System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
            list.Add(int.Parse(scores[i].ToString()));
            list.Add(100);
            list.Add(1);
            data.level_infos.Add(list);
        }
        data.Set_level_infos();
        GameData.level_infos = data.level_infos;

       
    }

    /// <summary>
    /// The level number is stored in PlayerPrefs under its own key, separate from data.level_num
    /// used by getCurrentLevelNum. cleanAllData resets both.
    /// </summary>
    public int getLevelNumber()
    {
        return PlayerPrefs.GetInt("MathThree_Level_Name",0);
    }

    public void setLevelNumber(int level)
    {
        PlayerPrefs.SetInt("MathThree_Level_Name",level);
    }

    public void SetCurrentPetId(int PetID)
    {
        PetGameData.current_click_pet_ID = PetID;
        Petdata.currentPetId = PetID;
    }

    /// <summary>
    /// Levels are capped at 10: a pet at 9 rises to 10, and a pet at 10 stays there. Only the
    /// PetGameData list is written before Set_allPetsLv is called.
    /// </summary>
    public void ChangePetLevel(int PetID)
    {
        if (PetGameData.AllPetsLv[PetID] < 10)
        {
            PetGameData.AllPetsLv[PetID] += 1;
            Petdata.Set_allPetsLv();
        }
    }

    public void FirstTakePetValue(int PetId)
    {
        PetGameData.FirstTakePet[PetId] = 1;
        Petdata.FirstTakePet[PetId] = 1;
        Petdata.Set_FirstTakePet();
    }

    public void BuyPets(int PetID)
    {
        PetGameData.PetUnlockOrNot[PetID] = 1;
        Petdata.Set_petUnlockOrNot();
    }

    public void ChangeMusicState(bool Music_state){
		data.isMusicOn=Music_state;
		GameData.Music_state=Music_state;
	}
	
	public void ChangeSoundState(bool Sound_state){
		data.isSoundOn=Sound_state;
		GameData.Sound_state=Sound_state;
	}

    public bool MusicState()
    {
        return data.isMusicOn;
    }

    public bool SoundState()
    {
        return data.isSoundOn;
    }

    public void setHeartNum(int num)
    {
       data.heart_num = num;
       Commondata.HeartNumber=num;
    }

    public void decrHeartNum()
    {
        // The record and the mirror are decremented separately with no floor. getHeartNum reads
        // only the mirror.
        data.heart_num--;
        Commondata.HeartNumber--;
    }

    public int getHeartNum()
    {
        return Commondata.HeartNumber;
    }

    /// <summary>
    /// The time is stored as a plain string. Its format is up to the callers.
    /// </summary>
    public void setHeartTime(string time)
    {
        data.heart_time = time;
    }

    public string getHeartTime()
    {
        return data.heart_time;
    }

    public void ChangeLevelLCookit(bool var)
    {
        guidedata.guide_select_cookit=var;
        Guidedata.guide_is_select_cookit = var;
    }

    public void ChangeLevelLSnow(bool var)
    {
        guidedata.guide_select_snow = var;
        Guidedata.guide_is_select_snow = var;
    }

    public void ChangeLevelLSpin(bool var)
    {
        guidedata.guide_select_spin = var;
        Guidedata.guide_is_select_spin = var;
    }

    public void ChangeGuideLevelgameL(int var)
    {
        guidedata.guide_level = var;
        Guidedata.guide_and_level = var;
    }

    /// <summary>
    /// Returns the stored index plus one. For example, a level_num of 0 gives level 1.
    /// LevelSceneLoadingMap uses this value to choose which map sections to load first.
    /// </summary>
    public int getCurrentLevelNum()
    {
        return data.level_num + 1;
    }

    public void setLevelNum(int num)
    {
        data.level_num = num;
    }

    /// <summary>
    /// Writes islock exactly as given to both the mirror list and the record, then persists the
    /// record list.
    /// </summary>
    public void UnlockMission(int MissionNum,int islock)
    {   
        GameData.MissionLockOrNot[MissionNum] = islock;
        MissionData.MissionLockOrNot[MissionNum] = islock;
        MissionData.Set_MissionLockOrNot();
    }

    public void GetMission(int MissionNum)
    {
        GameData.GetMissionReward[MissionNum] = 1;
        MissionData.GetMissionReward[MissionNum] = 1;
        MissionData.Set_GetMissionReward();
    }

    /// <summary>
    /// Takes a 1-based level number and reads slot 0 of entry level-1. For example, level 3 reads
    /// level_infos[2][0]. Level 0, negative levels and levels past the end all return 0 instead of
    /// throwing.
    /// </summary>
    public int getLevelStars(int level)
    {
        int stars;
        if (level > 0 && GameData.level_infos.Count > level - 1)
        {
            stars = GameData.level_infos[level - 1][0];
        }
        else {
            stars = 0;
        }
        return stars;
    }

    public int GetLevelInfoCount() {
          
        return data.level_infos.Count;
    }

    /// <summary>
    /// Unlike getLevelStars, this takes a 0-based index with no bounds check, so an index out of
    /// range throws.
    /// </summary>
    public System.Collections.Generic.List<int> GetLevelInfo(int level)
    {
        return data.level_infos[level];
    }

    public void AddLevelInfo(System.Collections.Generic.List<int> value)
    {
        Debug.Log("****AddLevelInfo*****"+data.level_infos.Count+ "       GameData.level_infos = " + GameData.level_infos.Count);
        data.level_infos.Add(value);
        Debug.Log("----AddLevelInfo-----" + data.level_infos.Count + "       GameData.level_infos = " + GameData.level_infos.Count);
    }

    /// <summary>
    /// The SetLevel* methods take a 0-based index and check only the upper bound, ignoring indices
    /// at or past the end. Slot 2 is written here, slot 0 by SetLevelStars and slot 1 by
    /// SetLevelScores.
    /// </summary>
    public void SetLevelPlayNum(int level, int num)
    {
        if (level >= data.level_infos.Count)
        {
            return;
        }
        data.level_infos[level][2] = num;
        // Set_level_infos is called after the element change, because writing into a nested list
        // does not go through any setter on the record.
        data.Set_level_infos();
        GameData.level_infos[level][2] = num;
    }

    public void SetLevelStars(int level, int num)
    {
        if (level >= data.level_infos.Count)
        {
            return;
        }
        data.level_infos[level][0] = num;
        data.Set_level_infos();
        GameData.level_infos[level][0] = num;
    }

    public void SetLevelScores(int level, int num)
    {
        if (level >= data.level_infos.Count)
        {
            return;
        }
        data.level_infos[level][1] = num;
        data.Set_level_infos();
        GameData.level_infos[level][1] = num;
    }

    public void SetTotalRewardDays(int value)
    {
        rewardData.days = value;
    }

    public int GetTotalRewardDays()
    {
        return rewardData.days;
    }

    public int GetRewardDay()
    {
        return rewardData.day;
    }

    public void SetRewardDay(int value)
    {
        rewardData.day = value;
    }

    public int GetRewardYear()
    {
        return rewardData.year;
    }

    public void SetRewardYear(int value)
    {
        rewardData.year = value;
    }

    /// <summary>
    /// The day is used directly as the index into isReward, with no range check.
    /// </summary>
    public void SetDayReward(int day, bool value)
    {
        rewardData.isReward[day] = value;
        rewardData.Set_isReward();
    }

    public bool GetDayReward(int day)
    {
        return rewardData.isReward[day];
    }

    public void SetisRated() {
        data.isRated = true;
    }

    public bool GetRateStatus() {
        return data.isRated;
    }

    /// <summary>
    /// Resets four of the five records (not rewardData), refreshes the mirrors, and then clears all
    /// PlayerPrefs. That also erases the notification ids that NotificationController keeps there.
    /// </summary>
    public void cleanAllData() {
        data.ResetAll();
        Petdata.ResetAll();
        guidedata.ResetAll();
        MissionData.ResetAll();
        initData();
        setLevelNumber(0);
        PlayerPrefs.DeleteAll();
    }
}
