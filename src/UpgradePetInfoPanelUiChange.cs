/*
 * Every sixth frame, fills an upgrade preview with the shown pet's current and next level and the
 * matching skill values from PetGameData. Update dispatches on PetGameData.current_show_pet_id to
 * one method per pet, with ids 0 and 2 sharing one; ids above 10 update nothing. Each method
 * writes Lv.n and Lv.n+1, reads the skill table at level minus one and at level, and hides its own
 * object once the level passes 9.
 */
using UnityEngine;

public class UpgradePetInfoPanelUiChange : MonoBehaviour {

	public GameObject lv_before;
	public GameObject lv_after;
	public GameObject lv_before_num;
	public GameObject lv_after_num;
	/// <summary>
	/// Table selector for pets with several skill tables: 1 picks the first; for pets 5 to 9 any
	/// other value picks the second, and for pets 10 and 11, 2 picks the second and any other value
	/// the third.
	/// </summary>
	public int skill_num;

	// Update is called once per frame
	void Update () {
		// Refreshing every sixth frame rather than every frame means an upgrade can show up to
		// five frames late.
		if(Time.frameCount % 6 == 0){
			// Ids 0 and 2 both use the Pet1 layout; each other branch maps id n to the method for
			// pet n+1.
			if (PetGameData.current_show_pet_id == 0 || PetGameData.current_show_pet_id == 2) {
				Pet1UpgradeUiChange();
			}
			else if(PetGameData.current_show_pet_id == 1){
				Pet2UpgradeUiChange();
			}
			else if(PetGameData.current_show_pet_id == 3){
				Pet4UpgradeUiChange();
			}
			else if(PetGameData.current_show_pet_id == 4){
				Pet5UpgradeUiChange();
			}
			else if (PetGameData.current_show_pet_id == 5) {
					Pet6UpgradeUiChange();
				}
			else if(PetGameData.current_show_pet_id == 6){
					Pet7UpgradeUiChange();
				}
			else if(PetGameData.current_show_pet_id == 7){
					Pet8UpgradeUiChange();
				}
			else if(PetGameData.current_show_pet_id == 8){
					Pet9UpgradeUiChange();
				}
			else if(PetGameData.current_show_pet_id == 9){
					Pet10UpgradeUiChange();
				}
			else if(PetGameData.current_show_pet_id == 10){
					Pet11UpgradeUiChange();
				}
			}
		}
	

	/// <summary>
	/// Level 3 shows Lv.3 and Lv.4 with Pet1Skill entries 2 and 3 as percentages. Level 9 reads
	/// entries 8 and 9, so each table must hold at least ten entries.
	/// </summary>
	public void Pet1UpgradeUiChange(){
		if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9) {
						lv_before.GetComponent<UILabel> ().text = "Lv." + PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
						lv_after.GetComponent<UILabel> ().text = "Lv." + (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] + 1);
						lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet1Skill [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString () + "%";
						lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet1Skill [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString () + "%";
				} else {
						// At level 10 or above the preview hides itself; since Update stops on an
						// inactive object, it stays hidden until something else enables it.
						gameObject.SetActive (false);
				}
	}


	/// <summary>
	/// Same layout as pet 1, but Pet2Skill values are shown without a percent sign.
	/// </summary>
	public void Pet2UpgradeUiChange(){
		if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9) {
						lv_before.GetComponent<UILabel> ().text = "Lv." + PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
						lv_after.GetComponent<UILabel> ().text = "Lv." + (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] + 1);
						lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet2Skill [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
						lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet2Skill [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
				} else {
						gameObject.SetActive (false);
				}
	}

	/// <summary>
	/// Pet4Skill values are shown as plain numbers, with the same level-minus-one and level
	/// indexing.
	/// </summary>
	public void Pet4UpgradeUiChange(){
		if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9) {
						lv_before.GetComponent<UILabel> ().text = "Lv." + PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
						lv_after.GetComponent<UILabel> ().text = "Lv." + (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] + 1);
						lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet4Skill [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
						lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet4Skill [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
				} else {
						gameObject.SetActive (false);
				}
	}


	/// <summary>
	/// The level labels are written first for either table; skill_num then picks Pet5Skill_1 when 1
	/// and Pet5Skill_2 otherwise.
	/// </summary>
	public void Pet5UpgradeUiChange(){
		if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9) {
						lv_before.GetComponent<UILabel> ().text = "Lv." + PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
						lv_after.GetComponent<UILabel> ().text = "Lv." + (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] + 1);
						// At level 4 with skill_num 2, the labels read Pet5Skill_2 entries 3 and
						// 4.
						if (skill_num == 1) {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						} else {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						}
				} else {
						gameObject.SetActive (false);
				}
	}

	/// <summary>
	/// Same two-table choice as pet 5, using the Pet6 tables with no percent sign.
	/// </summary>
	public void Pet6UpgradeUiChange(){
		if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9) {
						lv_before.GetComponent<UILabel> ().text = "Lv." + PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
						lv_after.GetComponent<UILabel> ().text = "Lv." + (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] + 1);
						if (skill_num == 1) {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						} else {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						}
				} else {
						gameObject.SetActive (false);
				}
	}

	/// <summary>
	/// The Pet7 tables follow the same rule, so a skill_num of 0 or 3 shows Pet7Skill_2.
	/// </summary>
	public void Pet7UpgradeUiChange(){
		if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9) {
						lv_before.GetComponent<UILabel> ().text = "Lv." + PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
						lv_after.GetComponent<UILabel> ().text = "Lv." + (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] + 1);
						if (skill_num == 1) {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						} else {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						}
				} else {
						gameObject.SetActive (false);
				}
	}

	/// <summary>
	/// Only the first Pet8 table is shown as a percentage; the second stays a plain number.
	/// </summary>
	public void Pet8UpgradeUiChange(){
		if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9) {
						lv_before.GetComponent<UILabel> ().text = "Lv." + PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
						lv_after.GetComponent<UILabel> ().text = "Lv." + (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] + 1);
						if (skill_num == 1) {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet8Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString () + "%";
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet8Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString () + "%";
						} else {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet8Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet8Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						}
				} else {
						gameObject.SetActive (false);
				}
	}

	/// <summary>
	/// Pet9 follows pet 8: Pet9Skill_1 with a percent sign, Pet9Skill_2 without.
	/// </summary>
	public void Pet9UpgradeUiChange(){
		if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9) {
						lv_before.GetComponent<UILabel> ().text = "Lv." + PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
						lv_after.GetComponent<UILabel> ().text = "Lv." + (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] + 1);
						if (skill_num == 1) {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet9Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString () + "%";
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet9Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString () + "%";
						} else {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet9Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet9Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						}
				} else {
						gameObject.SetActive (false);
				}
	}

	public void Pet10UpgradeUiChange(){
		if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9) {
						lv_before.GetComponent<UILabel> ().text = "Lv." + PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
						lv_after.GetComponent<UILabel> ().text = "Lv." + (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] + 1);
						// Three tables here: 1 and 2 pick the first two as plain numbers, and any
						// other skill_num shows Pet10Skill_3 as a percentage.
						if (skill_num == 1) {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						} else if(skill_num == 2) {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						} 
						else{
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_3 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString () + "%";
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_3 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString () + "%";
						}
				} else {
						gameObject.SetActive (false);
				}
	}

	/// <summary>
	/// Here the percent sign goes on the second table, Pet11Skill_2; skill_num 1 picks the first
	/// table and any value other than 1 or 2 picks the third.
	/// </summary>
	public void Pet11UpgradeUiChange(){
		if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9) {
						lv_before.GetComponent<UILabel> ().text = "Lv." + PetGameData.AllPetsLv [PetGameData.current_show_pet_id];
						lv_after.GetComponent<UILabel> ().text = "Lv." + (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] + 1);
						if (skill_num == 1) {
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						} else if(skill_num == 2){
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString () + "%";
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString () + "%";
						}
						else{
								lv_before_num.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_3 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
								lv_after_num.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_3 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id]].ToString ();
						}
				} else {
						gameObject.SetActive (false);
				}
	}
}
