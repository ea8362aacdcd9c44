/// <summary>
/// Relay for board events that the game may hook; PanelTracker reports clicks on a cell's panel
/// here. The game adds no handling of its own: swaps go through the pieces' PieceTracker.
/// </summary>
public static class JMFRelay {
	public static void onPanelClick(int x, int y) {
	}
}
