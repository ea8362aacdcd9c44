/// <summary>
/// A hole in the board: no piece sits in it, pieces fall past it.
/// </summary>
public class EmptyPanel : PanelDefinition {
	public override bool isFillable(BoardPanel bp) {
		return false;
	}

	public override bool isSwitchable(BoardPanel bp) {
		return false;
	}

	public override bool isMatchable(BoardPanel bp) {
		return false;
	}
}
