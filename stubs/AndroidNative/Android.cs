// Stand-in for the Android plugin's native message box, local notifications and share intent: written to the log or passed on.
using StandIn;

public class AndroidMessage
{
	public string title;
	public string message;

	public static AndroidMessage Create(string title, string message)
	{
		Player.Write("message: " + title + ": " + message);
		return new AndroidMessage { title = title, message = message };
	}
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
	// Both plugins schedule on the same device, so this cancels the entry kept by the notification stand-in.
	public void CancelLocalNotification(int id, bool clearFromPrefs = true)
	{
		Assets.SimpleAndroidNotifications.NotificationManager.Cancel(id);
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, string packageNamePattern = "")
	{
		Player.Write("share: " + caption + ": " + message);
	}
}
