/// <summary>
/// States of the bear's animation on bear levels (BearAnimationControl).
/// </summary>
public enum BearAnimationState
{
	Idle,
	HIT,
	ATTACK
}
