/*
 * Plays the egg sleep and shake sounds through the assigned AudioPlayer.
 */
using UnityEngine;

public class EggSound : MonoBehaviour {
	public AudioPlayer ap;
	
	public void PlayEggSleep()
	{
		ap.egg_sleep.play_withoutGM(ap);
	}

	public void PlayEggShake()
	{
		ap.egg_shake.play_withoutGM(ap);
	}
}
