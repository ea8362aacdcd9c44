/// <summary>
/// Which edge a SubBoardPanel sits on: Horizontal and Vertical on square boards, TLBR and TRBL
/// for the diagonal edges of hexagon boards.
/// </summary>
public enum SubPanelType {
	Horizontal,
	Vertical,
	TLBR,
	TRBL
}
