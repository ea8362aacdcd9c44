using UnityEngine;

/// <summary>
/// One sound of AudioPlayer. play() goes through the board's AudioPlayer, play_withoutGM through
/// the one given (menus have no board). A sound plays at most once in a short while; canPlay
/// re-arms it at once (the pause panel does so, as its sound's re-arm waits on game time).
/// </summary>
[System.Serializable]
public class SoundFx {
	public AudioClip clip;
	public float volume = 1f;
	public bool canPlay = true;

	public void play() {
		if (JMFUtils.gm != null) {
			play_withoutGM(JMFUtils.gm.audioScript);
		}
	}

	public void play_withoutGM(AudioPlayer ap) {
		if (ap == null || !ap.enableSoundFX || !canPlay) {
			return;
		}
		canPlay = false;
		ap.playFx(this);
	}
}
