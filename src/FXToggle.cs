using UnityEngine;

/// <summary>
/// On the "Sound Buttons" object: the sound buttons (FXTracker) report their clicks here, and
/// music or sound effects switch on or off.
/// </summary>
public class FXToggle : MonoBehaviour {
	public AudioPlayer audioPlayer;

	public void slaveClick(soundButtonType t) {
		if (audioPlayer == null) {
			audioPlayer = FindObjectOfType<AudioPlayer>();
		}
		if (t == soundButtonType.Music) {
			audioPlayer.toggleBGM();
		} else {
			audioPlayer.enableSoundFX = !audioPlayer.enableSoundFX;
		}
	}
}
