/*
 * Runs a 24-hour countdown per mission, keeping its start second in PlayerPrefs under "time" plus
 * missionNum, with "0" meaning not started. Once the day has passed, in Start or in CountDown, the
 * key resets and the mission unlocks if its reward entry is 0.
 */
using UnityEngine;
using System;

public class TimeDaoJiShi : MonoBehaviour
{
	long startTime;
	long nowTime;
	long secondsLeft = 86400;

	public int missionNum;

	// Use this for initialization
	void Start ()
	{		
		if (PlayerPrefs.GetString ("time" + missionNum.ToString (),"0").Equals ("0")) {//如果第一次启动游戏，每个任务的时间都置为当前时间
			// Dividing Ticks by 10,000,000 gives whole seconds, since one tick is 100 nanoseconds.
			startTime = DateTime.Now.Ticks/10000000;
			PlayerPrefs.SetString ("time" + missionNum.ToString (), startTime.ToString ());
		} else {
			startTime = long.Parse(PlayerPrefs.GetString("time" + missionNum.ToString (),"0"));
		}

		nowTime = DateTime.Now.Ticks/10000000;

		if (nowTime - startTime >= secondsLeft) {
			Debug.Log ("daojishijiesu");

			PlayerPrefs.SetString ("time" + missionNum.ToString (), "0");
			if (GameData.GetMissionReward [missionNum] == 0) {
				GameDataManager.Instance.UnlockMission (missionNum,0);
			}
		} else {
			InvokeRepeating ("CountDown", 0, 1);
		}
	}

	void CountDown ()
	{
		nowTime = DateTime.Now.Ticks/10000000;
		secondsLeft = 86400 - (nowTime - startTime);
		if (secondsLeft <= 0) {
			Debug.Log ("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~daojishijiesu");
			CancelInvoke ("CountDown");

			PlayerPrefs.SetString ("time" + missionNum.ToString (), "0");
			if (GameData.GetMissionReward [missionNum] == 0) {
				GameDataManager.Instance.UnlockMission (missionNum,0);
			}
		} else {
			// Shows the remaining hours:minutes:seconds without zero padding; for example, 3725
			// seconds left shows "1:2:5".
			gameObject.GetComponent<UILabel> ().text = ((secondsLeft / 60 - secondsLeft / 86400 * 24 * 60) / 60) + ":" + (secondsLeft / 60) % 60 + ":" + (secondsLeft) % 60;	
		}
	}

}
