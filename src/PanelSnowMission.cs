/*
 * Shows progress toward the next snow reward and pays it out. Two PlayerPrefs counts drive it:
 * SnowTotalNumber, the snow collected, and SnowRewardNomber, the rewards already claimed, which
 * indexes SnowMissionGameData's goal, sprite and amount tables. Opening the panel creates a banner
 * ad that is shown only if the panel is still active when the ad loads, and closing destroys it. A
 * reward click advances the step, grants the item and redraws the panel for the next step two
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelSnowMission : MonoBehaviour {

	public GameObject GameMap;

	public GameObject SnowPanel;

	public GameObject CollectBtn;

	public GameObject RewardBtn;

	public Sprite[] sprites;

	public GameObject SnowSprite;

	public UILabel textlbl;

	public UILabel num;

	public ParticleSystem particleSnow;

	public ParticleSystem particleSnow1;


	public GameObject shieldLayer;
	
	public AudioPlayer ap;

	public DownPanelManager downManage;

	public UILabel snowBarNumber;

	GoogleMobileAdBanner banner1;

	string collectStr = "You will be rewarded by collecting";

	string rewardStr = "Enjoy the reward for collecting";


	public void SnowPanelShow()
	{
		initBannerAds();
		snowBarNumber.text = PlayerPrefs.GetInt("SnowTotalNumber",0).ToString();
		GameData.isPanelOpen = true;
		this.gameObject.SetActive(true);
		ap.button_click.play_withoutGM(ap);
		showSprite();
		if(Guidedata.guide_state)
		{
			Guidedata.guide_state_selectlayer_waiting = true;
		}
	}

	void initBannerAds()
	{
		// A banner from an earlier opening is freed before the next one is made.
		if(banner1 != null){
			GoogleMobileAd.DestroyBanner(banner1.id);
		}
		banner1 = GoogleMobileAd.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		banner1.OnLoadedAction += OnBannerLoadedAction;
		// Showing is left to OnBannerLoadedAction, which checks that the panel is still open.
		banner1.ShowOnLoad = false;
	}

	
	void OnBannerLoadedAction(GoogleMobileAdBanner banner)
	{
		Debug.Log("banner id:"+banner.id);
		// Unsubscribes so one load is handled, and stores the id where PanelSnow can find and
		// destroy this banner.
		banner.OnLoadedAction -= OnBannerLoadedAction;
		GameDataManager.banner_id = banner.id;
		if(this.gameObject.activeSelf){
			banner.Show ();
		}
	}
	public void showSprite()
	{
		int snowGoal;
		int rewardSpriteIndex;
		
		int snowTotal = PlayerPrefs.GetInt("SnowTotalNumber",0);
		int rewardStep = PlayerPrefs.GetInt("SnowRewardNomber",0);
		// rewardStep indexes snowNumber, rewardSprite and spriteNumber, so each table needs an
		// entry for every step that can be reached.
		snowGoal = SnowMissionGameData.snowNumber[rewardStep];
		
		// Reaching the goal swaps the collect button for the reward button; e.g. with 50 snow and
		// a goal of 40, the reward button shows.
		if(snowTotal >= snowGoal)
		{
			CollectBtn.gameObject.SetActive(false);
			RewardBtn.gameObject.SetActive(true);
			textlbl.text = rewardStr;
		}
		else
		{
			CollectBtn.gameObject.SetActive(true);
			RewardBtn.gameObject.SetActive(false);
			textlbl.text = collectStr;
		}
		
		rewardSpriteIndex = SnowMissionGameData.rewardSprite[rewardStep];
		SnowSprite.transform.Find("Sprite").GetComponent<UISprite>().spriteName  = sprites[rewardSpriteIndex].name;
		SnowSprite.transform.Find("Label").GetComponent<UILabel>().text = "x" + SnowMissionGameData.spriteNumber[rewardStep].ToString();

		num.text = SnowMissionGameData.snowNumber[rewardStep].ToString();
		// The reward icon grows from zero scale over 0.8 seconds.
		iTween.ScaleFrom(SnowSprite.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.8F));

		particleSnow.gameObject.SetActive(true);
		// After two seconds HidePanel turns off the particles and the shield layer.
		StartCoroutine("HidePanel");

	}

	IEnumerator HidePanel(){
		yield return new WaitForSeconds(2f);
		particleSnow.gameObject.SetActive(false);
		shieldLayer.SetActive(false);
	}

	public void CLoseLayer()
	{
		ap.button_click.play_withoutGM(ap);
		GameData.isPanelOpen = false;
		this.gameObject.SetActive(false); 
		// The banner is destroyed whether it is on screen, hidden or still loading.
		if(banner1 != null){
			GoogleMobileAd.DestroyBanner(banner1.id);
		}
		downManage.setSnowLblText ();
	}

	public void rewardBtnClick()
	{
		// The step is incremented before Getreward reads it, so the first claim pays case 1.
		PlayerPrefs.SetInt("SnowRewardNomber",PlayerPrefs.GetInt("SnowRewardNomber",0) + 1);
		Getreward();
		particleSnow1.gameObject.SetActive(true);
		shieldLayer.SetActive (true);
		ap.button_click.play_withoutGM(ap);
		StartCoroutine ("HidePanel1");
	}

	IEnumerator HidePanel1(){
		yield return new WaitForSeconds(2f);
		particleSnow1.gameObject.SetActive(false);
		// Redraws for the new step; showSprite also starts HidePanel, which clears the shield
		// layer set by rewardBtnClick.
		showSprite ();
	}

	private void Getreward()
	{
		int rewardStep = PlayerPrefs.GetInt("SnowRewardNomber",0);
		// Steps above 9 grant nothing.
		switch(rewardStep)
		{
		case 1:
			GameDataManager.Instance.addPropertyNumOne(1);
			break;
		case 2:
			GameDataManager.Instance.addConin_Count(800);
			break;
		case 3:
			GameDataManager.Instance.addPropertyNumNine(1);
			break;
		case 4:
			GameDataManager.Instance.addPropertyNumRef (1);
			break;
		case 5:
			GameDataManager.Instance.addPropertyNumH(1);
			break;
		case 6:
			GameDataManager.Instance.addPropertyNumV(1);
			break;
		case 7:
			GameDataManager.Instance.addConin_Count(2500);
			break;
		case 8:
			GameDataManager.Instance.addPropertyNumOne(3);
			break;
		case 9:
			GameDataManager.Instance.addPropertyNumNine(3);
			break;
		default:
			break;
		}
	}

}
