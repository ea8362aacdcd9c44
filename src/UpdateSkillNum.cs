/*
 * Sets this object's UILabel to the shown pet's skill value for its current level, picking the
 * table by pet id and, for ids 4 to 10, by PetGameData.current_show_pet_skill. It runs only in
 * OnEnable, so the text reflects the level and skill at the moment the object is enabled and is
 * not refreshed after an upgrade until the object is disabled and enabled again.
 */
using UnityEngine;

public class UpdateSkillNum : MonoBehaviour {

	void OnEnable () {
		// Ids 0 and 2 share Pet1Skill. Every table is indexed by level minus one, so a level-4 pet
		// reads entry 3. Ids above 10 leave the text unchanged.
		if (PetGameData.current_show_pet_id == 0 || PetGameData.current_show_pet_id == 2) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet1Skill [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
		} else if (PetGameData.current_show_pet_id == 1) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet2Skill [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
		} else if (PetGameData.current_show_pet_id == 3) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet4Skill [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
		} else if (PetGameData.current_show_pet_id == 4) {
			// For ids 4 to 8, skill 1 reads the first table and any other skill value reads the
			// second.
			if (PetGameData.current_show_pet_skill == 1) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			} else {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			}
		} else if (PetGameData.current_show_pet_id == 5) {
			if (PetGameData.current_show_pet_skill == 1) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			} else {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			}
		} else if (PetGameData.current_show_pet_id == 6) {
			if (PetGameData.current_show_pet_skill == 1) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			} else {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			}
		} else if (PetGameData.current_show_pet_id == 7) {
			if (PetGameData.current_show_pet_skill == 1) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet8Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			} else {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet8Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			}
		} else if (PetGameData.current_show_pet_id == 8) {
			if (PetGameData.current_show_pet_skill == 1) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet9Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			} else {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet9Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			}
		} else if (PetGameData.current_show_pet_id == 9) {
			// Id 9 only handles skills 1 and 3, and id 10 only skills 1 and 2; any other skill
			// value leaves the label as it was.
			if (PetGameData.current_show_pet_skill == 1) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			} else if(PetGameData.current_show_pet_skill == 3){
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_3 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			}
		}else if (PetGameData.current_show_pet_id == 10) {
			if (PetGameData.current_show_pet_skill == 1) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			} else if(PetGameData.current_show_pet_skill == 2){
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
			}
		}
}
}
