/*
 * Runs the bottom bar of the level map and its button back to the loading scene. The bar has
 * badges for an unused daily spin, claimable snow rewards and claimable mission rewards. Start
 * first resets the daily spin flag when the saved day no longer matches today, then sets all three
 * badges. The badge setters are public and can be called again to refresh a badge.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;

public class DownPanelManager : MonoBehaviour {

    public GameObject LuckySpinLbl;
    public GameObject SnowLbl;
    public GameObject CookieLbl;

    public AudioPlayer ap;

    private int snowNum;
    private int rewardNum;
    
    void Start () {
        // DayIsLucky at 0 means today's spin is unused; it is reset to 0 whenever the stored long
        // date string differs from today's.
        if (!PlayerPrefs.GetString("LuckyDay").Equals(DateTime.Now.ToLongDateString()))
        {
            PlayerPrefs.SetString("LuckyDay", DateTime.Now.ToLongDateString());
            PlayerPrefs.SetInt("DayIsLucky", 0);
        }
        setLuckySpinLblText();
        setSnowLblText();
        setCookieLblText();
	}

    public void setLuckySpinLblText() {     //设置LuckyDay是否可见
        if (PlayerPrefs.GetInt("DayIsLucky") == 0)
        {
            LuckySpinLbl.gameObject.SetActive(true);
        }
        else {
            LuckySpinLbl.gameObject.SetActive(false);
        }
    }

    public void backLoadingScene() {    //返回加载界面
        ap.button_click.play_withoutGM(ap);
        StartCoroutine("loadBackScene");
    }
    IEnumerator loadBackScene()
    {
        // The short delay lets the click sound start before the scene is replaced.
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("LoadScene");
    }

    public void setSnowLblText() {//设置SnowLbl上的数字
        int thresholdCount = SnowMissionGameData.snowNumber.Count;
        int claimableCount = 0;//记录当前雪花值领取的个数
        int snowTotal = PlayerPrefs.GetInt("SnowTotalNumber",0);
        int claimedRewards = PlayerPrefs.GetInt("SnowRewardNomber",0);
        // Counts the unclaimed thresholds that the snow total strictly exceeds and stops at the
        // first one it does not, so the thresholds are read as ascending; with a total of 120,
        // thresholds 50, 100 and 150, and one already claimed, the count is 1.
        for (int i = claimedRewards; i < thresholdCount; i++)
        {
            if (snowTotal > SnowMissionGameData.snowNumber[i])
            {
                claimableCount++;

            }
            else
            {
                break;
            }
            
        }
        if (claimableCount == 0)
        {
            SnowLbl.gameObject.SetActive(false);
        }
        else {
            SnowLbl.gameObject.SetActive(true);
            SnowLbl.transform.Find("Label").gameObject.GetComponent<UILabel>().text = claimableCount.ToString();
        }

    }

    public void setCookieLblText() {
        int currentLevel = GameDataManager.Instance.getCurrentLevelNum();
        int claimableCount = 0;
        // Only the first seven missions are checked; one counts when the current level is past its
        // unlock level and its reward flag is still 0.
        for (int i = 0; i < 7; i++)
        {
            if (currentLevel > GameData.MissionLockNeedLevel[i] && GameData.GetMissionReward[i]==0) {
                claimableCount++;
            }
        }
        if (claimableCount == 0)
        {
            CookieLbl.gameObject.SetActive(false);
        }
        else {
            CookieLbl.gameObject.SetActive(true);
            CookieLbl.transform.Find("Label").gameObject.GetComponent<UILabel>().text = claimableCount.ToString();

        }
    }
}
