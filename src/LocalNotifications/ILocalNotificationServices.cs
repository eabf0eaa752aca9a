using System;

namespace LocalNotifications
{
    /// <summary>
    /// What a platform's local notification service offers; LocalNotificationManager picks the one
    /// implementation in this assembly.
    /// </summary>
    public interface ILocalNotificationServices
    {
        /// <summary>
        /// onComplete runs once the service can be used.
        /// </summary>
        void Initialise(Action onComplete);

        void ScheduleLocalNotification(BaseLocalNotification notification);

        void CancelLocalNotification(int localNotificationId);

        void CancelAllLocalNotifications();

        NotificationsEnabledState NotificationsEnabled { get; }
    }
}
