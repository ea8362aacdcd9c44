using UnityEngine;

/// <summary>
/// Drives the bear's Animator on bear levels: the state goes to the "anim_tag" integer.
/// </summary>
public class BearAnimationControl : MonoBehaviour {

	public void AnimationStateMachine(BearAnimationState state)
	{
		GetComponent<Animator>().SetInteger("anim_tag", (int)state);
	}
}
