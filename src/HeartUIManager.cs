/*
 * Counts down and grants life refills on the top bar. The saved heart time is a Unix-seconds stamp
 * of when the current refill period began, or "0" when none is running. countHeartTime starts the
 * stamp if needed and shows the time left until lives are full. It also adds a life once more than
 * one refill period has passed. It runs from a once-per-second coroutine started when lives are
 * not full, and from Update every sixth frame; Update also shows "MAX" at full lives.
 */
using UnityEngine;
using System;
using System.Collections;

public class HeartUIManager : MonoBehaviour {

    public UILabel heart_cd;
    public UILabel heart_num;
    public GameObject[] hearts;
    // Use this for initialization
    void Start () {
        heart_num.text = GameDataManager.Instance.getHeartNum().ToString();
        if (GameDataManager.Instance.getHeartNum() < ConfigData.maxLife)
        {
            SetHeartSprite();
            StartCoroutine("HeartNumNotFull");
        }
        else
        {
            GameDataManager.Instance.setHeartTime("0");
            heart_cd.text = "MAX";
            SetHeartSprite();
        }
	}

    IEnumerator HeartNumNotFull() {
        while (GameDataManager.Instance.getHeartNum() < ConfigData.maxLife)
        {
            countHeartTime();
            yield return new WaitForSeconds(1);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Time.frameCount % 6 == 0)
        {
            if (GameDataManager.Instance.getHeartNum() < ConfigData.maxLife)
            {
                countHeartTime();
            }
            else
            {
                GameDataManager.Instance.setHeartTime("0");
                heart_cd.text = "MAX";
            }
        }
    }

    private void countHeartTime()
    {
        long current_time = GetTimeStamp();
        if (GameDataManager.Instance.getHeartTime().Equals("0"))
        {
            GameDataManager.Instance.setHeartTime(current_time.ToString());
        }
        // gap_time is the number of seconds since the stamp; Convert.ToInt32 throws if the
        // difference exceeds the int range.
        int gap_time = System.Convert.ToInt32(current_time - long.Parse(GameDataManager.Instance.getHeartTime()));
        // need_time covers every missing life, so the display counts down to full lives, not to
        // the next life: with 3 of 5 lives and 100 s passed, 1200 - 100 = 1100 s shows as "18:20".
        int need_time = ConfigData.every_heart_need_time * (ConfigData.maxLife - GameDataManager.Instance.getHeartNum());
        string timer_str = ConvertTime(gap_time, need_time);
        if (timer_str.Equals("00:00"))
        {
            heart_cd.text = "MAX";
        }
        else
        {
            heart_cd.text = timer_str;
        }

        // A life is added only once the gap is strictly more than one refill period.
        if (gap_time > ConfigData.every_heart_need_time)
        {
            AddOneHeart();
        }
    }

    private void AddOneHeart()
    {
        if (GameDataManager.Instance.getHeartNum() < ConfigData.maxLife)
        {
            GameDataManager.Instance.setHeartNum(GameDataManager.Instance.getHeartNum() + 1);
            // The stamp moves forward by one period rather than to now, so extra seconds carry
            // over: a stamp of 1000 with now at 1700 becomes 1600, and 100 s already count toward
            // the next life.
            GameDataManager.Instance.setHeartTime((long.Parse(GameDataManager.Instance.getHeartTime()) + ConfigData.every_heart_need_time).ToString());
            heart_num.text = GameDataManager.Instance.getHeartNum().ToString();
            SetHeartSprite();
        }
    }

    private void SetHeartSprite() {
        for (int i = 0; i < hearts.Length; i++)
        {
            if (i < GameDataManager.Instance.getHeartNum())
            {
                hearts[i].SetActive(true);
            }
            else
            {
                hearts[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Whole seconds since the Unix epoch in UTC, the same format stored as the heart time.
    /// </summary>
    public long GetTimeStamp()
    {
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    /// <summary>
    /// Formats the remaining seconds as mm:ss and zero-pads each part below 10. A negative
    /// remainder gives "00:00", which countHeartTime displays as "MAX". Minutes are not capped, so
    /// 6000 s shows "100:00".
    /// </summary>
    public string ConvertTime(int passed_time,int need_time)
    {
        int left_time = need_time - passed_time;
        string time_m = "0";
        string time_s = "0";
        if (left_time >= 0)
        {
            time_m = (left_time / 60).ToString();
            time_s = (left_time % 60).ToString();
        }
        if (int.Parse(time_m) < 10)
        {
            time_m = "0" + time_m;
        }
        if (int.Parse(time_s) < 10)
        {
            time_s = "0" + time_s;
        }
        return time_m + ":" + time_s;
    }

    /**体力数值修改及贷方值修改*/
    private void subtractHeart()
    {
        GameDataManager.Instance.setHeartNum(GameDataManager.Instance.getHeartNum() - 1);
        heart_num.text = GameDataManager.Instance.getHeartNum().ToString();

        Commondata.coin_count--;

        // The refill stamp is started only when no timer is running, so a countdown already under
        // way keeps its start time.
        if(GameDataManager.Instance.getHeartTime() == "0")
        {
            GameDataManager.Instance.setHeartTime(GetTimeStamp().ToString());
        }
        SetHeartSprite();
    }
}
