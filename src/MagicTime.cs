/*
 * Plays the pet-magic sound and starts the MAGICTIME animation on the assigned animation
 * component.
 */
using UnityEngine;

public class MagicTime : MonoBehaviour {

    GameManager gm { get { return JMFUtils.gm; } }
    public CustomAnimations animationScripte;
	void Start () {
	
	}

    public void doMagicTime() {
        gm.audioScript.game_petmagic.play_withoutGM(gm.audioScript);
        animationScripte.doAnim(animType.MAGICTIME, 0, 0);
    }
}
