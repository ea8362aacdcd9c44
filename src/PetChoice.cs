using UnityEngine;

public class PetChoice : MonoBehaviour {

    public GameObject[] Pets;

	// Use this for initialization
	void Start () {
        // Indexes by current_click_pet_ID, so a pet must already be chosen.
        Pets[PetGameData.current_click_pet_ID].SetActive(true);
    }
}
