/*
 * On each enable, hides the lock object of every pet whose PetGameData.PetUnlockOrNot entry is 1
 * and shows the lock for all others.
 */
using UnityEngine;

public class PetDataManager : MonoBehaviour {

    public GameObject[] PetLocks;

	void OnEnable(){
		UpgradePetSprite ();
	}

    public void UpgradePetSprite()
    {
        for (int i = 0; i < PetLocks.Length; i++)
        {
            if (PetGameData.PetUnlockOrNot[i] == 1)
            {
                PetLocks[i].SetActive(false);

            }
            else
            {
                PetLocks[i].SetActive(true);
            }
        }
    }
}
