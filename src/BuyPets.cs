/*
 * Runs the pet lottery. A purchase rolls a pet id and plays a particle effect, and a coroutine
 * then shows the result panel and either levels up an owned pet or unlocks a new one. BuyPetId is
 * the shared state: the buy methods write it, and GetPetLater, ChangePetGrade and CloseBuyPet read
 * it. CloseBuyPet therefore assumes a purchase already happened. Ids 0–3 are grade C, 4–8 grade B
 * and 9–10 grade A.
 */
using UnityEngine;
using System.Collections;

public class BuyPets : MonoBehaviour {
    public GameObject ShopPanel;
	public GameObject Effect;
	public GameObject label_oldpet;

	int BuyPetId;
	public GameObject[] pets;
	public GameObject PanelBuyPet;
	public GameObject PanelBuyPetOver;

	public GameObject lvUpgrade;
	public UILabel lv_before;
	public UILabel lv_after;
	public UILabel PetGrade;
	//自动显示宠物信息
	public PetInfoManager petmanager;
	
	public AudioPlayer ap;
	
	public void buyPets() {
		ap.button_click.play_withoutGM(ap);
		if (Commondata.coin_count >= 4000) {
			GameDataManager.Instance.addConin_Count(-4000);
			// Integer Random.Range excludes its upper bound. A roll of 0 (1 in 100) gives id 9 or
			// 10, 1–75 gives ids 0–3, and 76–99 gives ids 4–8.
			int roll = Random.Range(0, 100);
			if(roll == 0) {
				BuyPetId = Random.Range(9,11);
			}else if(roll >0 && roll <= 75) {
				BuyPetId = Random.Range(0,4);
			}else {
				BuyPetId = Random.Range(4,9);
			}
			//第一次购买宠物时，设置第一次购买的宠物为上阵宠物
			if(PetGameData.current_click_pet_ID == -1)
			{
				GameDataManager.Instance.SetCurrentPetId(BuyPetId);
				petmanager.ShowPetInfo(BuyPetId.ToString());
			}
			Effect.SetActive(true);
			Effect.GetComponent<ParticleSystem>().Play();
			StartCoroutine("GetPetLater");
		} else {
			ShopPanel.SetActive(true);
			ShopPanel.GetComponent<LevelScneShopManager>().ChangePanelAndButton(3);
		}
	}

	public void buyPets_costRMB() {
		ap.button_click.play_withoutGM(ap);
		int isfirst = PlayerPrefs.GetInt("first_buy_pet",0);
		if (Commondata.coin_count >= 0) {
			// Here 0–19 (20%) gives ids 9–10, 20–69 (50%) gives 4–8, and 70–99 (30%) gives 0–3.
			// The balance check passes for any non-negative count, and no coins are deducted in
			// this method.
			int temp_type = Random.Range(0,100);
			if( temp_type >= 0 && temp_type<20) {
				BuyPetId = Random.Range(9, 11);//获得传说的
			}else if(temp_type >= 20 && temp_type<70) {
				BuyPetId = Random.Range(4, 9);//获得普通的
			}else {
				BuyPetId = Random.Range(0, 4);//获得非常普通的
			}
			if(isfirst == 0) {
				GameDataManager.Instance.SetCurrentPetId(BuyPetId);
				petmanager.ShowPetInfo(BuyPetId.ToString());
				PlayerPrefs.SetInt("first_buy_pet",1);
			}
			Effect.SetActive(true);
			Effect.GetComponent<ParticleSystem>().Play();
			StartCoroutine("GetPetLater");
		} else {
			ShopPanel.SetActive(true);
		}
	}
	
	IEnumerator GetPetLater() {
		ap.game_reward.play_withoutGM(ap);
		yield return new WaitForSeconds(1.5f);
		ap.chongwuchoujiang.play_withoutGM(ap);
		PanelBuyPet.SetActive(false);
		PanelBuyPetOver.SetActive(true);
		pets[BuyPetId].SetActive(true);
		ChangePetGrade();
		// A pet already marked unlocked (1) gains a level instead of being added again.
		if(PetGameData.PetUnlockOrNot[BuyPetId] == 1)
		{
			BuyOldPet();
		}
		else
		{
			BuyNewPet();
		}
		yield return new WaitForSeconds(0.5f);
		Effect.SetActive(false);
	}

	void ChangePetGrade() {
		if(BuyPetId >= 0 && BuyPetId <= 3) {
			PetGrade.text = "C";
		}else if(BuyPetId >= 4 && BuyPetId <= 8) {
			PetGrade.text = "B";
		}else {
			PetGrade.text = "A";
		}
	}

	void BuyOldPet()
	{
		label_oldpet.SetActive(true);
		PetGameData.BuyRandomPetId = BuyPetId;
		lvUpgrade.SetActive(true);
		lv_before.text = "Lv." + PetGameData.AllPetsLv[BuyPetId];
		// The label caps at Lv.10; below the cap it shows the next level, so Lv.4 shows Lv.5.
		if(PetGameData.AllPetsLv[BuyPetId] == 10)
		{
			lv_after.text = "Lv.10";
		}
		else
		{
			lv_after.text = "Lv." + (PetGameData.AllPetsLv[BuyPetId]+1);
		}
		GameDataManager.Instance.ChangePetLevel(BuyPetId);

	}

	void BuyNewPet()
	{
		GameDataManager.Instance.BuyPets(BuyPetId);
	}

	public void CloseBuyPet()
	{
		ap.button_click.play_withoutGM(ap);
		pets[BuyPetId].SetActive(false);
		label_oldpet.SetActive(false);
		lvUpgrade.SetActive(false);
		PanelBuyPet.SetActive(true);
		PanelBuyPetOver.SetActive(false);
	}

}
