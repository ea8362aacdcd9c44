using UnityEngine;

/// <summary>
/// Drives the girl's Animator on the board screen: the state goes to the "anim_tag" integer.
/// </summary>
public class AnimationConterol : MonoBehaviour {

	public void AnimationStateMachine(GirlAnimaitonState state)
	{
		GetComponent<Animator>().SetInteger("anim_tag", (int)state);
	}
}
