/*
 * Hide deactivates the GameObject this component sits on, which also disables its children.
 */
using UnityEngine;

public class SelfHide : MonoBehaviour {
	public void Hide(){
		gameObject.SetActive (false);
	}
}
