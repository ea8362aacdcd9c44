/*
 * Every sixth frame, shows the locked or unlocked object for level thresholds 5 and 8 based on the
 * shown pet's level in PetGameData.
 */
using UnityEngine;

public class UnlockUpgradeSilder : MonoBehaviour {

	public GameObject LockSilder_5;
	public GameObject LockSilder_8;
	public GameObject UnlockSilder_5;
	public GameObject UnlockSilder_8;
	// Update is called once per frame
	void Update () {
		// Because of this throttling, a level change can take up to five more frames to appear.
		if (Time.frameCount % 6 == 0) {
				if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] >= 5) {
						// Each lock/unlock pair is only toggled when both objects are assigned; a
						// pet at level 5 to 7 shows UnlockSilder_5 and LockSilder_8.
						if (LockSilder_5 != null && UnlockSilder_5 != null) {
								LockSilder_5.SetActive (false);
								UnlockSilder_5.SetActive (true);
						}
				} else {
						if (LockSilder_5 != null && UnlockSilder_5 != null) {
								LockSilder_5.SetActive (true);
								UnlockSilder_5.SetActive (false);
						}
				}

				if (PetGameData.AllPetsLv [PetGameData.current_show_pet_id] >= 8) {
						if (LockSilder_8 != null && UnlockSilder_8 != null) {
								LockSilder_8.SetActive (false);
								UnlockSilder_8.SetActive (true);
						}
				} else {
						if (LockSilder_8 != null && UnlockSilder_8 != null) {
								LockSilder_8.SetActive (true);
								UnlockSilder_8.SetActive (false);
						}
				}
		}
	}
}
