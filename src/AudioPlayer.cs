/*
 * Keeps two AudioSources on its object, one looping the background music and one for one-shot
 * sound effects. Awake makes any source left unassigned and loads the saved music and sound flags,
 * and Start then loads bgm[0] and plays it only if music is on. toggleBGM plays or pauses that
 * music, while playFx plays an effect's clip and, after replayDelay, sets its canPlay back to
 * true.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Background music and the game's sound effects. Music and sounds start on or off as the saved
/// settings say.
/// </summary>
public class AudioPlayer : MonoBehaviour {
	public bool enableMusic = true;
	public bool enableSoundFX = true;
	/// <summary>bgm[0] is the music playing.</summary>
	public AudioClip[] bgm = new AudioClip[1];
	public AudioSource bgmPlayer;
	public AudioSource fxPlayer;
	/// <summary>Seconds before the same sound may play again.</summary>
	public float replayDelay = 0.05f;

	public SoundFx[] PetSounds = new SoundFx[0];
	public SoundFx arrowSoundFx = new SoundFx();
	public SoundFx bombSoundFx = new SoundFx();
	public SoundFx rockPanelHitFx = new SoundFx();
	public SoundFx button_click = new SoundFx();
	public SoundFx button_click_canel = new SoundFx();
	public SoundFx button_click_ok = new SoundFx();
	public SoundFx button_click_select = new SoundFx();
	public SoundFx chongwuchoujiang = new SoundFx();
	public SoundFx coin_use = new SoundFx();
	public SoundFx egg_shake = new SoundFx();
	public SoundFx egg_sleep = new SoundFx();
	public SoundFx game_petmagic = new SoundFx();
	public SoundFx game_prop1 = new SoundFx();
	public SoundFx game_prop2 = new SoundFx();
	public SoundFx game_prop3 = new SoundFx();
	public SoundFx game_prop4 = new SoundFx();
	public SoundFx game_prop5 = new SoundFx();
	public SoundFx game_reward = new SoundFx();
	public SoundFx get_OneStar = new SoundFx();
	public SoundFx level_lose = new SoundFx();
	public SoundFx level_win = new SoundFx();
	public SoundFx misssionComplateOne = new SoundFx();
	public SoundFx noMoveOrNoTime = new SoundFx();
	public SoundFx panel_down = new SoundFx();
	public SoundFx panel_up = new SoundFx();
	public SoundFx pet_comeIn = new SoundFx();
	public SoundFx pet_fly = new SoundFx();
	public SoundFx transitionsStar = new SoundFx();
	public SoundFx Lucky_get = new SoundFx();

	void Awake() {
		// Awake runs before Start, so both sources exist by the time Start gives the music source
		// its clip; a source assigned in the inspector is kept.
		if (bgmPlayer == null) {
			bgmPlayer = gameObject.AddComponent<AudioSource>();
		}
		if (fxPlayer == null) {
			fxPlayer = gameObject.AddComponent<AudioSource>();
		}
		// The saved settings overwrite whatever the inspector set for these flags.
		enableMusic = GameData.Music_state;
		enableSoundFX = GameData.Sound_state;
	}

	void Start() {
		// An empty bgm array leaves the clip null instead of throwing.
		bgmPlayer.clip = bgm.Length > 0 ? bgm[0] : null;
		bgmPlayer.loop = true;
		if (enableMusic) {
			bgmPlayer.Play();
		}
	}

	public void toggleBGM() {
		enableMusic = !enableMusic;
		if (enableMusic) {
			bgmPlayer.clip = bgm.Length > 0 ? bgm[0] : null;
			bgmPlayer.Play();
		} else {
			bgmPlayer.Pause();
		}
	}

	public void playFx(SoundFx fx) {
		if (fx.clip != null) {
			fxPlayer.PlayOneShot(fx.clip, fx.volume);
		}
		// The rearm coroutine starts even when the clip is null, so canPlay is still set to true
		// after replayDelay, 0.05 seconds by default.
		StartCoroutine(rearm(fx));
	}

	IEnumerator rearm(SoundFx fx) {
		yield return new WaitForSeconds(replayDelay);
		fx.canPlay = true;
	}
}
