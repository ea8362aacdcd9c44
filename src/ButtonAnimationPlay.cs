/*
 * Plays the "ButtonAnimation" clip on this object's Animation component when asked.
 */
using UnityEngine;

public class ButtonAnimationPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void PlayButtonAnimation() {
		gameObject.GetComponent<Animation>().Play("ButtonAnimation");
	}
}
