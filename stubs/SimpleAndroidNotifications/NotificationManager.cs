// Stand-in for Simple Android Notifications: scheduled notifications are kept in a list that can be read and cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Bell, Heart, Message }

	public enum NotificationExecuteMode { Inexact }

	public class NotificationParams
	{
		public int Id;
		public TimeSpan Delay;
		public string Title;
		public string Message;
		public string Ticker;
		public bool Sound = true;
		public bool Vibrate = true;
		public int[] Vibration;
		public bool Light = true;
		public int LightOnMs;
		public int LightOffMs;
		public Color LightColor;
		public NotificationIcon SmallIcon;
		public Color SmallIconColor;
		public string LargeIcon;
		public NotificationExecuteMode ExecuteMode;
		public bool Repeat;
		public TimeSpan RepeatInterval;
	}

	public static class NotificationIdHandler
	{
		static int lastId;

		public static int GetNotificationId() { return ++lastId; }
	}

	public static class NotificationManager
	{
		public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

		public static int SendCustom(NotificationParams notificationParams)
		{
			Cancel(notificationParams.Id);
			Scheduled.Add(notificationParams);
			return notificationParams.Id;
		}

		public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
		{
			return SendCustom(new NotificationParams
			{
				Id = NotificationIdHandler.GetNotificationId(),
				Delay = delay,
				Title = title,
				Message = message,
				Ticker = message,
				SmallIcon = smallIcon,
				SmallIconColor = smallIconColor,
				LargeIcon = "app_icon"
			});
		}

		public static void Cancel(int id) { Scheduled.RemoveAll(n => n.Id == id); }

		public static void CancelAll() { Scheduled.Clear(); }
	}
}
