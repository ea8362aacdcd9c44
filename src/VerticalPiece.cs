/// <summary>
/// Made from four in a column; clears its column.
/// </summary>
public class VerticalPiece : LinePiece {
	protected override bool horizontal { get { return false; } }
}
