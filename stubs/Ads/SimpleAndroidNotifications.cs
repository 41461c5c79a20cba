// Stand-in for the Simple Android Notifications plug-in (a phone's notifications): it keeps what was scheduled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Bell, Clock, Heart }

	public static class NotificationManager
	{
		public static readonly List<string> scheduled = new List<string>();

		public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
		{
			scheduled.Add(title + " | " + message + " | in " + delay);
		}
	}
}
