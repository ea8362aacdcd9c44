/*
 * Drives the pet's Animator through its integer parameter "anim_tag". The idle state 0 moves to
 * state 1 after about two seconds. States 1 and 2 go back to 0 once their clip is 70% played, and
 * any other value is forced to 0. The public methods set a state directly or play pet sounds, and
 * the per-pet sound is skipped after a win.
 */
using UnityEngine;

public class AnimationMachineController : MonoBehaviour {

	private Animator PetAnim;
	public int PetSoundId;
	
	private int Pet_State0 = 0;
	private int Pet_State1 = 1;
	private int Pet_State2 = 2;
	
	public AudioPlayer ap;
	bool PetSoundIsPlayed;

	float pet_state0_time;

	WinningConditions wc{
		get{ return JMFUtils.wc; }
	}

	// Use this for initialization
	void Start () {
		pet_state0_time = 0;
		PetAnim = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.frameCount % 6 == 0) {
			if (PetAnim.GetInteger ("anim_tag") == Pet_State0) {
				// Checked every sixth frame, so six frames' time is added.
				pet_state0_time += Time.deltaTime * 6;
				if (pet_state0_time >= 2) {
					PetAnim.SetInteger ("anim_tag", Pet_State1);
				}
			} else if (PetAnim.GetInteger ("anim_tag") == Pet_State1) {
				if (PetAnim.GetCurrentAnimatorStateInfo (0).normalizedTime >= 0.7f) {
					PetAnim.SetInteger ("anim_tag", Pet_State0);
					// The idle timer is reset only when leaving state 1. Returning from state 2
					// keeps the time already counted, so state 1 can follow sooner.
					pet_state0_time = 0;
				}
			} else if (PetAnim.GetInteger ("anim_tag") == Pet_State2) { 
				if (PetAnim.GetCurrentAnimatorStateInfo (0).normalizedTime >= 0.7f) {
					PetAnim.SetInteger ("anim_tag", Pet_State0);
				}
			} else {
				PetAnim.SetInteger("anim_tag",Pet_State0);
			}
		}
	}
	
	public void ChangePetAnim() {
		PetAnim.SetInteger("anim_tag",Pet_State2);
	}

	public void ChangePetAnimIdel2() {
		PetAnim.SetInteger("anim_tag",Pet_State1);
	}
	
	public void PlayPetFlySound() {
		ap.pet_fly.play_withoutGM(ap);
	}
	
	public void PlayPetComeInSound() {
		ap.pet_comeIn.play_withoutGM(ap);
	}
	
	public void PlayPetSound() {
		if(ap != null) {
			if(wc == null || !wc.isPlayerWon()) {
				ap.PetSounds[PetSoundId].play_withoutGM(ap);
			}
		}
	}
}
