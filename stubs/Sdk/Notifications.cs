// Stand-in for the device's local notifications: scheduling records the notification and prints it.
using System;
using System.Collections.Generic;

namespace LocalNotifications
{
    public class ScheduledNotification
    {
        public int id;
        public string text;
        public DateTime fireTime;
    }

    public static class NotificationCenter
    {
        public static List<ScheduledNotification> scheduled = new List<ScheduledNotification>();

        /// <summary>Schedules a notification; one with the same id replaces the earlier one.</summary>
        public static void Schedule(int id, string text, DateTime fireTime)
        {
            scheduled.RemoveAll(n => n.id == id);
            scheduled.Add(new ScheduledNotification { id = id, text = text, fireTime = fireTime });
            Console.WriteLine("Notification " + id + " at " + fireTime.ToString("u") + ": " + text);
        }
    }
}
