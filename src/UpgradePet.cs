/*
 * Button handlers that play the click sound and then show or hide the upgrade panel at index
 * PetGameData.current_click_pet_ID.
 */
using UnityEngine;

public class UpgradePet : MonoBehaviour {
	public GameObject[] upgradePanels;
	public AudioPlayer ap;
	public void UpgradeButton(){
					ap.button_click.play_withoutGM (ap);
				upgradePanels[PetGameData.current_click_pet_ID].SetActive (true);
		}
		
	public void ColseUpgradeButton(){
					ap.button_click.play_withoutGM (ap);
				upgradePanels[PetGameData.current_click_pet_ID].SetActive (false);
		}
}
