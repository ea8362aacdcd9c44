/// <summary>
/// Directions from a board cell; the diagonals are used on hexagon boards only.
/// </summary>
public enum BoardDirection {
	Top,
	Bottom,
	Left,
	Right,
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight
}
