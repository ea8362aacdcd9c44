/*
 * Base class for the pet skill scripts, whose virtual skill methods do nothing unless a pet
 * overrides them. The two animation helpers forward to the AnimationMachineController on the same
 * object.
 */
using UnityEngine;

public class PetsFather : MonoBehaviour {
	
	public virtual void Skill_LineErase(){
	}

	public virtual void Skill_Booster(){
	}

	public virtual void Skill_Bomb(){
	}

	public virtual void Skill_Coin(){
	}

	public virtual void Skill_Step(){
	}

	public virtual void Skill_Wipe(){
	}

	public virtual void ChangePetAnim(){
		this.gameObject.GetComponent<AnimationMachineController> ().ChangePetAnim ();
	}

	public virtual void PlayPetFlySound(){
		this.gameObject.GetComponent<AnimationMachineController> ().PlayPetFlySound ();
	}

}
