/*
 * Shows one of twelve pet objects in the room. A pet id shows the matching object and sets the
 * level label; -1 hides the label and shows the object at index 11. Start applies the current
 * pick, and PetInfoManager calls ChangePetKind when an unlocked pet is chosen.
 */
using UnityEngine;

public class PetRoomScript : MonoBehaviour {

    public GameObject[] PetKinds;
    public GameObject PetLv;
	// Use this for initialization
	void Start () {
        ChangePetKind(PetGameData.current_click_pet_ID);
	}
	
	public void ChangePetKind (int petID) {

        if(petID == -1)
        {
            PetLv.SetActive(false);
            for(int i = 0; i < 12; i++)
            {
                if(i ==11)
                    PetKinds[i].SetActive(true);
                else
                    PetKinds[i].SetActive(false);
            }
        }
        else
        {
            PetLv.GetComponent<UILabel>().text = "Lv." + PetGameData.AllPetsLv[petID];
            for (int i = 0; i < 12; i++)
            {
                if (i == petID)
                    PetKinds[i].SetActive(true);
                else
                    PetKinds[i].SetActive(false);
            }
        }
        
	}
}
