// Stand-in for the Ultimate Mobile share utility: the share is written to the log.
using StandIn;

public static class UM_ShareUtility
{
	public static void ShareMedia(string caption, string message)
	{
		Player.Write("share: " + caption + ": " + message);
	}
}
