/*
 * Each frame, reads the displayed pet's id and level from static PetGameData state and shows a
 * before-and-after pair of skill values in two UILabel objects, with a UISlider filled in
 * proportion to the level. Update picks one per-pet method by current_show_pet_id and, for pets
 * with more than one skill, by skill_num. Below level 10, each per-pet method reads its skill
 * table at level minus one for the current value and at level for the next one. At level 10 or
 * above, both labels show the same final value, the slider is set to full and its thumb is hidden.
 * The class only reads PetGameData and never writes it.
 */
using UnityEngine;

public class UpgradePetPanelUiChange : MonoBehaviour {

	/// <summary>
	/// Holds the UILabel that receives the value for the pet's current level.
	/// </summary>
	public GameObject BeforeUpgradeLabel;
	/// <summary>
	/// Holds the UILabel that receives the value for the next level, or the same final value once
	/// the level is 10 or more.
	/// </summary>
	public GameObject AfterUpgradeLabel;
	/// <summary>
	/// Must carry a UISlider and a direct child named "SilderThumb". Transform.Find returns null
	/// when that child is missing, so every SetActive call on it would then throw
	/// NullReferenceException, starting in the first line of Update.
	/// </summary>
	public GameObject Silder;

	/// <summary>
	/// Picks which skill table is shown for pet ids 4 to 10, and is ignored for ids 0 to 3. For ids
	/// 4 to 8, a value of 1 picks the first table and any other value picks the second. For ids 9
	/// and 10, the values 1 and 2 pick the first and second tables and any other value picks the
	/// third. Nothing in this class assigns it.
	/// </summary>
	public int skill_num;

	/// <summary>
	/// Runs every frame, so labels and slider follow level changes without a separate refresh call.
	/// The slider's thumb shows below level 10. Pet ids outside 0 to 10 match no branch and leave
	/// the labels as they were last drawn.
	/// </summary>
	void Update () {
				// This runs before the id branches, so the thumb is shown or hidden by level even
				// for an id that matches no branch. The id is used to index AllPetsLv here without
				// any range check.
				Silder.transform.Find ("SilderThumb").gameObject.SetActive (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] <= 9);

				// Ids 0 and 2 share one table and one method, so both show Pet1Skill values with a
				// "%" suffix. Id 3 is handled by Pet4Uichange, so method numbers run one above the
				// pet id from there on.
				if (PetGameData.current_show_pet_id == 0 || PetGameData.current_show_pet_id == 2) {
						Pet1Uichange ();
				} else if (PetGameData.current_show_pet_id == 1) {
						Pet2Uichange ();
				} else if (PetGameData.current_show_pet_id == 3) {
						Pet4Uichange ();
				} else if (PetGameData.current_show_pet_id == 4) {
						// Pets 4 to 8 have two skills, and the else branch also catches skill_num
						// values such as 0 or 3.
						if (skill_num == 1) {
								Pet5Uichange1 ();
						} else {
								Pet5Uichange2 ();
						}
				} else if (PetGameData.current_show_pet_id == 5) {
						if (skill_num == 1) {
								Pet6Uichange1 ();
						} else {
								Pet6Uichange2 ();
						}
				} else if (PetGameData.current_show_pet_id == 6) {
						if (skill_num == 1) {
								Pet7Uichange1 ();
						} else {
								Pet7Uichange2 ();
						}
				} else if (PetGameData.current_show_pet_id == 7) {
						if (skill_num == 1) {
								Pet8Uichange1 ();
						} else {
								Pet8Uichange2 ();
						}
				} else if (PetGameData.current_show_pet_id == 8) {
						if (skill_num == 1) {
								Pet9Uichange1 ();
						} else {
								Pet9Uichange2 ();
						}
				} else if (PetGameData.current_show_pet_id == 9) {

						// Pets 9 and 10 have three skills, and the final else catches every
						// skill_num other than 1 and 2.
						if (skill_num == 1) {
								Pet10Uichange1 ();
						} else if (skill_num == 2) {
								Pet10Uichange2 ();
						} else {
								Pet10Uichange3 ();
						}

				} else if (PetGameData.current_show_pet_id == 10) {

						if (skill_num == 1) {
								Pet11Uichange1 ();
						} else if (skill_num == 2) {
								Pet11Uichange2 ();
						} else {
								Pet11Uichange3 ();
						}
				}
	}
	
	/// <summary>
	/// Fills the labels for ids 0 and 2 from Pet1Skill. At level 3, the before label shows
	/// Pet1Skill[2] plus "%", the after label shows Pet1Skill[3] plus "%", and the slider gets 0.1
	/// + 0.3 = 0.4. Levels must be at least 1, because level 0 would index -1 and throw
	/// IndexOutOfRangeException.
	/// </summary>
	public void Pet1Uichange () {

		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet1Skill[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString() + "%";
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet1Skill[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString()+ "%";
			// Maps level 1 to 0.2 and level 9 to about 1.0, so the bar already looks full one
			// level before the maximum branch sets exactly 1.
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						// Unlike the other methods, the maximum-level branch here writes fixed
						// text and does not read the final table entry.
						BeforeUpgradeLabel.GetComponent<UILabel>().text = "50%";
						AfterUpgradeLabel.GetComponent<UILabel>().text = "50%";
						Silder.GetComponent<UISlider> ().value = 1f;
						// This repeats the hide done in Update, so the thumb stays hidden even
						// when this method is called directly from outside Update.
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	
	/// <summary>
	/// Serves pet id 1 and shows Pet2Skill values without a suffix. At level 10 or above both
	/// labels show Pet2Skill[9], so the table needs at least ten entries; below that, level 9 reads
	/// index 9 as the next value.
	/// </summary>
	public void Pet2Uichange () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet2Skill[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet2Skill[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet2Skill [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet2Skill [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	
	/// <summary>
	/// Serves pet id 3 from Pet4Skill. It reads the same indexes as Pet2Uichange, with no suffix
	/// and Pet4Skill[9] as the final value.
	/// </summary>
	public void Pet4Uichange () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet4Skill[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet4Skill[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]]. ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {

						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet4Skill[9].ToString();
						AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet4Skill[9].ToString();
						Silder.GetComponent<UISlider>().value = 1f;
						Silder.transform.Find("SilderThumb").gameObject.SetActive(false);
				}
	}
	
	/// <summary>
	/// Serves pet id 4 when skill_num is 1. At level 5 the labels show Pet5Skill_1[4] and
	/// Pet5Skill_1[5], and the slider gets 0.6.
	/// </summary>
	public void Pet5Uichange1 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet5Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet5Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		}
		
		else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_1 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_1 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 4 for any skill_num other than 1, from Pet5Skill_2 without a suffix. It caps
	/// at Pet5Skill_2[9] once the level reaches 10.
	/// </summary>
	public void Pet5Uichange2 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {
			
			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet5Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet5Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_2 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_2 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 5 when skill_num is 1, shows plain numbers from Pet6Skill_1, and caps at index
	/// 9.
	/// </summary>
	public void Pet6Uichange1 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet6Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet6Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {

						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_1 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_1 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 5 for any skill_num other than 1. Pet6Skill_2 values get a "%" suffix in both
	/// branches, including the final Pet6Skill_2[9].
	/// </summary>
	public void Pet6Uichange2 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet6Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString() + "%";
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet6Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString() + "%";
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_2 [9].ToString () + "%";
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_2 [9].ToString () + "%";
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 6 when skill_num is 1. At level 1 it shows Pet7Skill_1[0] then Pet7Skill_1[1],
	/// with the slider at 0.2.
	/// </summary>
	public void Pet7Uichange1 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet7Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet7Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_1 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_1 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 6 for any skill_num other than 1, from Pet7Skill_2 without a suffix, and caps
	/// at index 9.
	/// </summary>
	public void Pet7Uichange2 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet7Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet7Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_2 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_2 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 7 when skill_num is 1. Pet8Skill_1 values are shown with a "%" suffix at every
	/// level.
	/// </summary>
	public void Pet8Uichange1 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet8Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString() + "%";
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet8Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString() + "%";
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet8Skill_1 [9].ToString () + "%";
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet8Skill_1 [9].ToString () + "%";
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 7 for any skill_num other than 1, shows plain numbers from Pet8Skill_2, and
	/// caps at index 9.
	/// </summary>
	public void Pet8Uichange2 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet8Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet8Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet8Skill_2 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet8Skill_2 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 8 when skill_num is 1. Pet9Skill_1 values get a "%" suffix, and level 10 or
	/// more shows Pet9Skill_1[9] in both labels.
	/// </summary>
	public void Pet9Uichange1 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {
			
			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet9Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString() + "%";
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet9Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString() + "%";
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet9Skill_1 [9].ToString () + "%";
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet9Skill_1 [9].ToString () + "%";
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 8 for any skill_num other than 1, from Pet9Skill_2 without a suffix.
	/// </summary>
	public void Pet9Uichange2 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet9Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet9Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet9Skill_2 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet9Skill_2 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 9 when skill_num is 1, shows plain numbers from Pet10Skill_1, and caps at
	/// index 9.
	/// </summary>
	public void Pet10Uichange1 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {
			
			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet10Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet10Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_1 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_1 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 9 when skill_num is 2, from Pet10Skill_2 without a suffix.
	/// </summary>
	public void Pet10Uichange2 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet10Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet10Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_2 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_2 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 9 for any skill_num other than 1 or 2. Only this third table of pet 9 adds a
	/// "%" suffix, at every level.
	/// </summary>
	public void Pet10Uichange3 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet10Skill_3[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString() + "%";
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet10Skill_3[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString() + "%";
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {

						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_3 [9].ToString () + "%";
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_3 [9].ToString () + "%";
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 10 when skill_num is 1, shows plain numbers from Pet11Skill_1, and caps at
	/// index 9.
	/// </summary>
	public void Pet11Uichange1 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet11Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet11Skill_1[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		}
		
		else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_1 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_1 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 10 when skill_num is 2. Pet11Skill_2 values carry a "%" suffix in both
	/// branches.
	/// </summary>
	public void Pet11Uichange2 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {
			
			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet11Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString() + "%";
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet11Skill_2[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString()+ "%";
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_2 [9].ToString () + "%";
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_2 [9].ToString () + "%";
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
	/// <summary>
	/// Serves pet id 10 for any skill_num other than 1 or 2, from Pet11Skill_3 without a suffix.
	/// This method reads the displayed pet's level, like every per-pet method, so calling it while
	/// another pet is shown would index this table with that other pet's level.
	/// </summary>
	public void Pet11Uichange3 () {
		
		if (PetGameData.AllPetsLv[PetGameData.current_show_pet_id] <= 9) {

			BeforeUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet11Skill_3[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]-1].ToString();
			AfterUpgradeLabel.GetComponent<UILabel>().text = PetGameData.Pet11Skill_3[PetGameData.AllPetsLv[PetGameData.current_show_pet_id]].ToString();
			Silder.GetComponent<UISlider>().value = 0.1f + 0.1f * PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
			
		} else {
						BeforeUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_3 [9].ToString ();
						AfterUpgradeLabel.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_3 [9].ToString ();
						Silder.GetComponent<UISlider> ().value = 1f;
						Silder.transform.Find ("SilderThumb").gameObject.SetActive (false);
				}
	}
}
