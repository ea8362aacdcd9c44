/// <summary>
/// Shape of the board's cells: square cells have four neighbours, hexagon cells six.
/// </summary>
public enum BoardType {
	Square,
	Hexagon
}
