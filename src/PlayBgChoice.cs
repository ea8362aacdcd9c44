/*
 * Shows the child-only background when the pet id is -1 and the background with the child and pets
 * for any other id.
 */
using UnityEngine;

public class PlayBgChoice : MonoBehaviour {

	public 	GameObject		ChildAndPets;
	public 	GameObject 		Child;

	// Use this for initialization
	void Start () {
		if(PetGameData.current_click_pet_ID == -1){
			Child.SetActive(true);
		}else{
			ChildAndPets.SetActive(true);
		}
	}
}
