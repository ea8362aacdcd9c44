/*
 * Every frame, writes one skill value into this object's UILabel for pet ids 4, 5, 6, 9 and 10;
 * any other id leaves the text as it was.
 */
using UnityEngine;

public class UpdateSkillCoinSingle : MonoBehaviour {

	void Update () {
		if (PetGameData.current_show_pet_id == 4) {
				// Tables are indexed by level minus one, so a level-1 pet reads entry 0 and a
				// level of 0 would index out of range.
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet5Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
		} else if (PetGameData.current_show_pet_id == 5) {
				gameObject.GetComponent<UILabel> ().text = PetGameData.Pet6Skill_1 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
		}else if (PetGameData.current_show_pet_id == 6) {
			gameObject.GetComponent<UILabel> ().text = PetGameData.Pet7Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
		}else if (PetGameData.current_show_pet_id == 9) {
			gameObject.GetComponent<UILabel> ().text = PetGameData.Pet10Skill_2 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
		}else if (PetGameData.current_show_pet_id == 10) {
			gameObject.GetComponent<UILabel> ().text = PetGameData.Pet11Skill_3 [PetGameData.AllPetsLv [PetGameData.current_show_pet_id] - 1].ToString ();
		}
	}
}
