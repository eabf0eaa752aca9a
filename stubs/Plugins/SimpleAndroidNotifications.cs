// Stands in for the Simple Android Notifications plug-in (Assets.SimpleAndroidNotifications). A
// stand-in written for this project: there is no device, so NotificationManager keeps what is
// scheduled in NotificationManager.Scheduled (by id) and prints one line per schedule and cancel.
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications.Enums;

namespace Assets.SimpleAndroidNotifications.Enums
{
	public enum NotificationExecuteMode
	{
		Inexact
	}

	public enum NotificationIcon
	{
		Bell
	}
}

namespace Assets.SimpleAndroidNotifications
{
	public class NotificationParams
	{
		public int Id;
		public TimeSpan Delay;
		public string Title;
		public string Message;
		public bool Vibrate;
		public int[] Vibration;
		public NotificationExecuteMode ExecuteMode;
		public NotificationIcon SmallIcon;
		public string LargeIcon;
	}

	public static class NotificationManager
	{
		/// <summary>What is scheduled, by id; a new notification with a scheduled id replaces it.</summary>
		public static readonly SortedDictionary<int, NotificationParams> Scheduled = new SortedDictionary<int, NotificationParams>();

		public static void SendCustom(NotificationParams notificationParams)
		{
			Scheduled[notificationParams.Id] = notificationParams;
			Console.Out.WriteLine("Notification scheduled: id " + notificationParams.Id + " in " + notificationParams.Delay.ToString() + " \"" + notificationParams.Title + "\"");
		}

		public static void Cancel(int id)
		{
			Scheduled.Remove(id);
			Console.Out.WriteLine("Notification cancelled: id " + id);
		}

		public static void CancelAll()
		{
			Scheduled.Clear();
			Console.Out.WriteLine("Notifications cancelled: all");
		}
	}
}
