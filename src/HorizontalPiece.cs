/// <summary>
/// Made from four in a row; clears its row.
/// </summary>
public class HorizontalPiece : LinePiece {
	protected override bool horizontal { get { return true; } }
}
