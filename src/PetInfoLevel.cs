using UnityEngine;

public class PetInfoLevel : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        // Refreshes the shown pet's level every 6th frame.
        if (Time.frameCount % 6 == 0)
            this.gameObject.GetComponent<UILabel>().text = "Lv."+ PetGameData.AllPetsLv[PetGameData.current_show_pet_id];
    }
}
