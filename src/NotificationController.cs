/*
 * Schedules and cancels local Android notifications through one instance that persists across
 * scenes. It saves the returned notification ids in PlayerPrefs, so later runs can cancel them.
 */
using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;

public class NotificationController : MonoBehaviour {

    public static NotificationController main;

    void Awake()
    {
        if (NotificationController.main != null)
        {
            Destroy(gameObject);
        }
        else
        {
            NotificationController.main = this;
            DontDestroyOnLoad(gameObject);
        }
        
    }
    public void DailyRewardNotification()
    {

        // The first alert fires after 86400 seconds (24 hours) and then repeats every 24 hours.
        NotificationParams notificationParams = new NotificationParams
        {
            Id = NotificationIdHandler.GetNotificationId(),
            Delay = TimeSpan.FromSeconds(86400),
            Title = "Daily Reward",
            Message = "You have received a free gift, login and get it now!",
            Ticker = "You have received a free gift, login and get it now!",
            Sound = false,
            Vibrate = false,
            Vibration = new[] { 500, 500, 500, 500, 500, 500 },
            Light = false,
            LightOnMs = 1000,
            LightOffMs = 1000,
            LightColor = Color.magenta,
            SmallIcon = NotificationIcon.Message,
            SmallIconColor = new Color(0, 0.5f, 0),
            LargeIcon = "app_icon",
            ExecuteMode = NotificationExecuteMode.Inexact,
            Repeat = true,
            RepeatInterval = TimeSpan.FromSeconds(86400)
        };
        int notificationId = NotificationManager.SendCustom(notificationParams);
        PlayerPrefs.SetInt("DailyRewardNotificationID",notificationId);
        PlayerPrefs.SetInt("HasDailyRewardNotifi", 1);
    }

    public void CancelDailyReward() {
        // The saved flag ensures only a notification known to be scheduled is cancelled. The flag
        // is cleared before cancelling.
        if (PlayerPrefs.GetInt("HasDailyRewardNotifi", 0) == 1)
        {
            PlayerPrefs.SetInt("HasDailyRewardNotifi",0);
            NotificationManager.Cancel(PlayerPrefs.GetInt("DailyRewardNotificationID", 0));
        }
    }
 
    public void CancelAll(){
			NotificationManager.CancelAll();
		}

   
    public void CanelHeart(){
			NotificationManager.Cancel(PlayerPrefs.GetInt("HeartNotisId",0));
		}
	
	/// <summary>
	/// Cancels any earlier heart notification first, so only one is pending at a time, then
	/// schedules a new one after `second` seconds and saves its id.
	/// </summary>
	public void HeartFullNitificotion(int second){
            CanelHeart();
            Debug.Log("second = "+second);
			int id = NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(second),"Heart","Your life is full, play game now!",new Color(0, 0.6f, 1),NotificationIcon.Heart);
			PlayerPrefs.SetInt("HeartNotisId",id);

		}
   
}
