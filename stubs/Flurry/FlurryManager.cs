// Stand-in for the Flurry analytics wrapper: events are written to the log.
using StandIn;

public class FlurryManager
{
	public static FlurryManager Instance { get; } = new FlurryManager();

	public void GameWin(int level) { Player.Write("flurry: GameWin " + level); }
	public void GameLose(int level) { Player.Write("flurry: GameLose " + level); }
	public void CoinsButton() { Player.Write("flurry: CoinsButton"); }
}
