/// <summary>
/// States of PetAnimationControl's sprite loop (serialized by index: keep the order).
/// </summary>
public enum PetAnimaitonState
{
	Idle1,
	Idle2,
	Skill
}
