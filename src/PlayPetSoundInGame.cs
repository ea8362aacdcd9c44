/*
 * Forwards animation and sound calls to an assigned AnimationMachineController and plays the pet's
 * entry sound once at Start.
 */
using UnityEngine;

public class PlayPetSoundInGame : MonoBehaviour 
{
	public AnimationMachineController AMC;

	// Use this for initialization
	void Start () 
	{
		PlayPetComeInSound ();
	}

	public void ChangePetAnim(){
		AMC.ChangePetAnim ();
	}

	public void PlayPetFlySound(){
		AMC.PlayPetFlySound ();
	}

	public void PlayPetComeInSound(){
		AMC.PlayPetComeInSound ();
	}
}
