// Stand-in for the Area730 Android notifications plug-in (a phone's notifications): it keeps what was scheduled.
using System;
using System.Collections.Generic;

namespace Area730.Notifications
{
	public class Notification
	{
		public string title, body;
		public TimeSpan delay;
	}

	public class NotificationBuilder
	{
		readonly Notification notification = new Notification();

		/// <summary>
		/// Only the title, body and delay are kept here; the id and the other setters are ignored,
		/// unlike in the real builder.
		/// </summary>
		public NotificationBuilder(int id, string title, string body)
		{
			notification.title = title;
			notification.body = body;
		}

		public NotificationBuilder setTicker(string ticker) { return this; }
		public NotificationBuilder setDefaults(int defaults) { return this; }
		public NotificationBuilder setAlertOnlyOnce(bool once) { return this; }
		public NotificationBuilder setDelay(TimeSpan delay) { notification.delay = delay; return this; }
		public NotificationBuilder setRepeating(bool repeating) { return this; }
		public NotificationBuilder setAutoCancel(bool autoCancel) { return this; }
		public NotificationBuilder setLargeIcon(string icon) { return this; }
		public Notification build() { return notification; }
	}

	public static class AndroidNotifications
	{
		public static readonly List<Notification> scheduled = new List<Notification>();
		public static void scheduleNotification(Notification notification) { scheduled.Add(notification); }
	}
}
