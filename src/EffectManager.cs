/*
 * Destroys its own GameObject two seconds after Start, using a coroutine started by name.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine("CloseEffect");
	}
	
	IEnumerator CloseEffect() {
		yield return new WaitForSeconds(2);
		Destroy(this.gameObject);
	}
}
