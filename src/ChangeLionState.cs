/*
 * Sets the Animator's "anim_tag" once at Start to the Inspector value Lion_state.
 */
using UnityEngine;

public class ChangeLionState : MonoBehaviour {

	public int Lion_state;
	Animator lion_anim;

	// Use this for initialization
	void Start () {
		lion_anim = gameObject.GetComponent<Animator>();
		lion_anim.SetInteger("anim_tag",Lion_state);
	}
}
