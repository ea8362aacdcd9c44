/*
 * Claim button for one of seven missions, chosen by MissionNum. Start swaps the button for the
 * DuiGou object when GameData.GetMissionReward already marks that mission as claimed. GetReward
 * pays coins and one property item, records the claim through GameDataManager.GetMission, and
 * makes the same swap.
 */
using UnityEngine;

public class MissionGet : MonoBehaviour {

    /// <summary>
    /// Index into GameData.GetMissionReward and into the reward branches of GetReward; only values
    /// 0 to 6 pay anything.
    /// </summary>
    public int MissionNum;
    public GameObject DuiGou;
    // Use this for initialization
    void Start ()
    {
        if (GameData.GetMissionReward[MissionNum]==1)
        {
            this.gameObject.SetActive(false);
            DuiGou.SetActive(true);
        }

    }

    public void GetReward()
    {
       
        // Each branch pays coins plus an item; for example, mission 3 gives 2000 coins and one
        // addPropertyNumH item, and missions 2 and 4 give the same reward. Any other MissionNum
        // pays nothing and records nothing, yet still swaps to DuiGou below.
        if (MissionNum == 0)
        {
            GameDataManager.Instance.addConin_Count(1000);
            GameDataManager.Instance.addPropertyNumOne(1);
            GameDataManager.Instance.GetMission(MissionNum);
    
        }
        else if (MissionNum == 1)
        {
            GameDataManager.Instance.addConin_Count(1000);
            GameDataManager.Instance.addPropertyNumRef(1);
            GameDataManager.Instance.GetMission(MissionNum);       
        }
        else if (MissionNum == 2)
        {
            GameDataManager.Instance.addConin_Count(1500);
            GameDataManager.Instance.addPropertyNumNine(1);
            GameDataManager.Instance.GetMission(MissionNum);
        }
        else if (MissionNum == 3)
        {
            GameDataManager.Instance.addConin_Count(2000);
            GameDataManager.Instance.addPropertyNumH(1);
            GameDataManager.Instance.GetMission(MissionNum);
        }
        else if (MissionNum == 4)
        {
            GameDataManager.Instance.addConin_Count(1500);
            GameDataManager.Instance.addPropertyNumNine(1);
            GameDataManager.Instance.GetMission(MissionNum);
        }
        else if (MissionNum == 5)
        {
            GameDataManager.Instance.addConin_Count(2000);
            GameDataManager.Instance.addPropertyNumRef(2);
            GameDataManager.Instance.GetMission(MissionNum);
        }
        else if (MissionNum == 6)
        {
            GameDataManager.Instance.addConin_Count(2500);
            GameDataManager.Instance.addPropertyNumV(1);
            GameDataManager.Instance.GetMission(MissionNum);
        }

        this.gameObject.SetActive(false);
        DuiGou.SetActive(true);
    }

}
