/*
 * Rebuilds the state of seven time-gated missions each time the panel starts. The time since the
 * first-launch ticks saved by MainButton decides which missions have started and which one unlocks
 * by itself, and BuyMission unlocks others early for coins. For each unlocked mission, the
 * matching CookieList entry shows a reward button once the player's level passes
 * MissionLockNeedLevel; otherwise it shows its time child.
 */
using UnityEngine;
using System;

public class MissisonManager : MonoBehaviour
{

    public GameObject ShopPanel;
    public GameObject[] MissionList;
    public GameObject[] CookieList;
    /// <summary>
    /// Seconds in one day (24 × 60 × 60), used to turn elapsed seconds into whole days.
    /// </summary>
    int secondsPerDay = 86400;
    // Use this for initialization
    void Start()
    {
        MissionDataInit();
    }


    public void MissionDataInit()
    {
        // DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds; for example,
        // 8,640,000,000,000 elapsed ticks become 864,000 s, which is 10 days.
        long secondsPassed =(DateTime.Now.Ticks - long.Parse(PlayerPrefs.GetString("MissionData", "0"))) / 10000000;


        // Whole days elapsed. For example, 3 days and 5 hours is 277,200 s, which gives 3.
        int daysPassed =int.Parse(secondsPassed.ToString()) / secondsPerDay;
        // Missions 0..daysPassed are marked started, capped at index 6. Mission daysPassed is the
        // one unlocked by time. With 3 days, missions 0 to 3 start and mission 3 unlocks.
        for (int i = 0; i <= daysPassed; i++)
        {
            if (i < 7)
            {
                GameData.MissionStartOrNot[i] = 1;
            }
            // From daysPassed 7 on, all seven missions are marked started and this loop unlocks
            // none.
            if (i == daysPassed && daysPassed < 7)
            {
                GameData.MissionLockOrNot[i] = 1;
            }
        }

        for (int i = 0; i < 7; i++)
        {
            int level = GameDataManager.Instance.getCurrentLevelNum();
            // For an unlocked mission the card hides. The test below is strict, so a
            // MissionLockNeedLevel of 5 shows the reward button, with level raised to y 18, only
            // from level 6; below that, the time child shows with level at y -18.
            if (GameData.MissionLockOrNot[i] == 1)
            {
                MissionList[i].SetActive(false);
                //任务解锁 并且剩下0的时候
                if (level > GameData.MissionLockNeedLevel[i])
                {
                    CookieList[i].transform.Find("time").gameObject.SetActive(false);
                    CookieList[i].transform.Find("ButtonReward").gameObject.SetActive(true);
                    CookieList[i].transform.Find("level").transform.localPosition = new Vector3(-14.9f, 18f, 0);
                }
                else
                {
                    CookieList[i].transform.Find("time").gameObject.SetActive(true);
                    CookieList[i].transform.Find("ButtonReward").gameObject.SetActive(false);
                    CookieList[i].transform.Find("level").transform.localPosition = new Vector3(-14.9f, -18f, 0);
                }
            }
            else
            {
                MissionList[i].SetActive(true);
                // A locked but started mission shows daoju 1; a mission not yet started shows
                // daoju 2 and hides both cookie children.
                if (GameData.MissionStartOrNot[i] == 1)
                {
                    MissionList[i].transform.Find("daoju 1").gameObject.SetActive(true);
                    MissionList[i].transform.Find("daoju 2").gameObject.SetActive(false);
                }
                else
                {
                    MissionList[i].transform.Find("daoju 1").gameObject.SetActive(false);
                    MissionList[i].transform.Find("daoju 2").gameObject.SetActive(true);
                    CookieList[i].transform.Find("time").gameObject.SetActive(false);
                    CookieList[i].transform.Find("ButtonReward").gameObject.SetActive(false);
                    CookieList[i].transform.Find("level").transform.localPosition = new Vector3(-14.9f, -18f, 0);
                }
            }
        }
    }

    /// <summary>
    /// Parses the mission index from the button's string argument. With enough coins, it deducts
    /// UnlockMissionCoin for that index, records the unlock through GameDataManager.UnlockMission
    /// and shows the time child; otherwise this panel closes and the shop opens.
    /// </summary>
    public void BuyMission(string Mission_Num_str)
    {
        int missionIndex = int.Parse(Mission_Num_str);
        if (Commondata.coin_count >= GameData.UnlockMissionCoin[missionIndex])
        {
            MissionList[missionIndex].SetActive(false);
            GameDataManager.Instance.addConin_Count(-GameData.UnlockMissionCoin[missionIndex]);
            GameDataManager.Instance.UnlockMission(missionIndex, 1);
            CookieList[missionIndex].transform.Find("time").gameObject.SetActive(true);
            CookieList[missionIndex].transform.Find("ButtonReward").gameObject.SetActive(false);
            CookieList[missionIndex].transform.Find("level").transform.localPosition = new Vector3(-4, -18f, 0);
        }
        else
        {
            this.gameObject.SetActive(false);
            ShopPanel.SetActive(true);
        }
    }
}
