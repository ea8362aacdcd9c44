/// <summary>
/// Preparing until the level's goal panel has slid in and WinningConditions starts the game.
/// </summary>
public enum GameState {
	Preparing,
	GameActive,
	GameFinalizing,
	GameOver
}
