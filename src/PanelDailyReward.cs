/*
 * Runs the seven-slot daily reward strip from the GDE daily reward record. Start moves the
 * particle effect onto the next unclaimed slot and mirrors the notification preference. Reward
 * claims a day, and ReNotification toggles the daily reminder through NotificationController.main.
 * days counts claimed slots, while day and year record when the last claim happened.
 */
using UnityEngine;
using GameDataEditor;
public class PanelDailyReward : MonoBehaviour
{

	public GameObject rewardBtn;
	public GameObject rewardSprite;
	public GameObject checkBox;
	public GameObject Notifi;
	public GameObject GameMap;
	GDEdailyreward_default_dailyData rewardData;
	public GameObject CkbSprite;
	public ParticleSystem particleDailyReward;
    public AudioPlayer ap;
	private UIButtonExtended imgCbx;

	void Start ()
	{
        if (!GDEDataManager.Init("12Animal_data"))
        {
            Debug.Log("Status: Something went wrong. GDEDataManager was not initialized!");
            return;
        }

        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.dailyreward_default_daily_rewardData, out rewardData))
        {
            Debug.Log("Status: Something went wrong. Couldn't load Read Scene data!");
            return;
        }
        // Slots are children named "1" to "7", and days counts claims made, so with 2 days claimed
        // the particle sits on slot "3".
        int todaySlot = rewardData.days + 1;
		GameObject slot = rewardSprite.transform.Find("" + todaySlot).gameObject;
		particleDailyReward.transform.position = slot.transform.position;

		imgCbx = checkBox.GetComponent<UIButtonExtended>();


		// A stored 0, which is also the default when the key is missing, means reminders are off
		// and the check mark stays hidden.
		if (PlayerPrefs.GetInt("notificationIsClicked", 0) == 0) {
			CkbSprite.SetActive (false);
		} else {
			CkbSprite.SetActive (true);
		}
	}

	public void OnEnable()
	{
		checkBox.gameObject.SetActive(true);
		Notifi.gameObject.SetActive(true);
	
	}

	public void CLoseLayer()
    {
		GameData.isPanelOpen = false;
        if (GameData.Sound_state)
        {
            ap.button_click.play_withoutGM(ap);
        }
        this.gameObject.SetActive(false);
        GameData.rewardPanel = false;
	}

	public void ReNotification()
	{
		if (PlayerPrefs.GetInt("notificationIsClicked", 0) == 0) {
			CkbSprite.SetActive (true);
			PlayerPrefs.SetInt ("notificationIsClicked", 1);
			NotificationController.main.DailyRewardNotification ();
		} else {
			CkbSprite.SetActive (false);
			PlayerPrefs.SetInt ("notificationIsClicked", 0);
			NotificationController.main.CancelDailyReward ();
		}
	}

	long GetTimeStamp() {
                   // Whole seconds since the Unix epoch in UTC, rounded by Convert.ToInt64.
                   return  System.Convert.ToInt64((System.DateTime.UtcNow - new  System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
                }

	public void Reward()
    {
		GameObject Abutton = GameObject.Find("ButtonReward").gameObject;
		rewardBtn.SetActive(false);
		// isReward is zero-based, so the claim is written at the old days value before the
		// increment. With days 2, isReward[2] is set, days becomes 3 and slot "3" is animated.
		rewardData.isReward[rewardData.days] = true;
		rewardData.days = rewardData.days + 1;
		// Day-of-year and year are saved so the map scene can tell whether the last claim was
		// today or yesterday.
		rewardData.day = System.DateTime.Today.DayOfYear;
		rewardData.year = System.DateTime.Today.Year;
		
		int claimedSlot = rewardData.days;
        GameObject slot = rewardSprite.transform.Find("" + claimedSlot).gameObject;
		slot.GetComponent<Animation>().Play("DailyAward");
		GameObject slotSprite = slot.transform.Find("Sprite").gameObject;
		slotSprite.SetActive(true);
		iTween.ScaleFrom(slotSprite, iTween.Hash("scale", new Vector3(5, 5, 5), "time", 1.0f));
		rewardData.Set_isReward();
        if (GameData.Sound_state)
        {
            ap.button_click.play_withoutGM(ap);
        }
        // The reward depends on the new days value, 1 to 7; any other value grants nothing.
        switch (rewardData.days)
		{
			case 1:
            GameDataManager.Instance.addConin_Count (500);
				break;
			case 2:
            GameDataManager.Instance.addPropertyNumRef (1);
				break;
			case 3:
            GameDataManager.Instance.addPropertyNumOne (1);
				break;
			case 4:
            GameDataManager.Instance.addPropertyNumNine (1);
				break;
			case 5:
            GameDataManager.Instance.addPropertyNumH (1);
				break;
			case 6:
            GameDataManager.Instance.addPropertyNumV (1);
				break;
			case 7:
            GameDataManager.Instance.addConin_Count (2500);
				break;
		
		}
		
	}
}
