/// <summary>
/// States of the girl's animation on the board screen (AnimationConterol).
/// </summary>
public enum GirlAnimaitonState
{
	Idle,
	Win,
	WinOnec
}
