/*
 * Shows the upgrade price for the shown pet and handles its upgrade click, charging coins or
 * opening the shop when coins fall short.
 */
using UnityEngine;

public class UpgradePetCostCoin : MonoBehaviour {
	private int PetLv;
	private int UpgradePetNeedMoney;
	public GameObject UpgradeEffect;
	public GameObject UpgradeButton;
	public GameObject MaxLabel;
	GameObject shopPanel;

	void Start(){
		// transform.Find is used for PanelShop so it can be found under UI Root even while it is
		// inactive.
		shopPanel = GameObject.Find ("UI Root").transform.Find ("PanelShop").gameObject;
	}
	void Update () {
			if (Time.frameCount % 6 == 0) {
				PetLv = PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
					// From level 10 the button is hidden and the max label shown; below that, the
					// label shows PetUpdateLvNeedCoin at the current level, so level 3 reads entry
					// 3.
					if (PetLv >= 10) {
								UpgradeButton.SetActive (false);
								MaxLabel.SetActive (true);
			
						} else {
								UpgradePetNeedMoney = PetGameData.PetUpdateLvNeedCoin [PetLv];
								gameObject.GetComponent<UILabel> ().text = UpgradePetNeedMoney.ToString ();
						}
				}

		}

		public void OnclickUpgrade(){
			// PetLv and the price are read again here, as the sixth-frame refresh may not have run
			// since the last change.
			PetLv = PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
			if (PetLv > 9) {return;}
			UpgradePetNeedMoney = PetGameData.PetUpdateLvNeedCoin [PetLv];
			// The price is deducted by passing its negative, an active copy of the effect template
			// is spawned at the template's position, and only then is the level raised.
			if (Commondata.coin_count >= UpgradePetNeedMoney) {
				GameDataManager.Instance.addConin_Count(-UpgradePetNeedMoney); 
				GameObject upgradeEffect = Instantiate(UpgradeEffect,UpgradeEffect.transform.position,UpgradeEffect.transform.rotation);
				upgradeEffect.SetActive (true);
				GameDataManager.Instance.ChangePetLevel (PetGameData.current_show_pet_id);


			} else {
				shopPanel.SetActive(true);
				shopPanel.GetComponent<LevelScneShopManager>().ChangePanelAndButton(3);
			}
		}

}
