/// <summary>
/// Board effects CustomAnimations plays: line blasts (ARROWVH is the cross, TLBR/TRBL the hexagon
/// diagonals), the bomb blast, the countdown bomb exploding or defused, and the pet's magic.
/// </summary>
public enum animType {
	ARROWH,
	ARROWV,
	ARROWVH,
	ARROWTLBR,
	ARROWTRBL,
	BOMB,
	COUNTDOWNBOOM,
	COUNTDOWNMATCH,
	MAGICTIME
}
