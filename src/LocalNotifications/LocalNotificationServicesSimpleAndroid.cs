/*
 * Implementation of ILocalNotificationServices that LocalNotificationManager can find by
 * reflection and create with its parameterless constructor, backed by the
 * SimpleAndroidNotifications NotificationManager. Initialise completes synchronously. Scheduling
 * turns a notification's absolute fire date into a delay from now. The enabled state is read
 * through Java interop only when the device reports SDK level 24 or higher.
 */
using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;
using Assets.SimpleAndroidNotifications.Enums;
using Assets.SimpleAndroidNotifications.Data;

namespace LocalNotifications
{
    /// <summary>
    /// Android local notifications services.
    /// </summary>
    public class LocalNotificationServicesSimpleAndroid : ILocalNotificationServices
    {
        /// <summary>
        /// Android API require 24+ to retrieve notifications enabled information
        /// </summary>
        const int MinCheckNotificationsEnabledAndroidSdkLevel = 24;

        /// <summary>
        /// No platform setup is needed, so the callback runs at once and LocalNotificationManager
        /// marks itself initialised before its Initialise call returns.
        /// </summary>
        public void Initialise(Action onComplete)
        {
            onComplete();
        }

        public void CancelAllLocalNotifications()
        {
            NotificationManager.CancelAll();
        }

        public void CancelLocalNotification(int localNotificationId)
        {
            NotificationManager.Cancel(localNotificationId);
        }

        public void ScheduleLocalNotification(BaseLocalNotification notification)
        {
            // Delay is FireDate minus now; for a LocalNotificationFromTimespan of 60 seconds this
            // is about 60 seconds, because that FireDate is itself computed from DateTime.Now. A
            // LocalNotificationSpecificDateTime already in the past gives a negative delay.
            // Vibration 800/200, inexact execution and both icons are the same for every
            // notification.
            var notificationParams = new NotificationParams
            {
                Delay = notification.FireDate - DateTime.Now,
                Id = notification.Id,
                Title = notification.Title,
                Message = notification.Message,
                Vibrate = true,
                Vibration = new []{800, 200},
                ExecuteMode = NotificationExecuteMode.Inexact,
                SmallIcon = NotificationIcon.Bell,
                LargeIcon = "app_icon"
            };

            NotificationManager.SendCustom(notificationParams);
        }

        /// <summary>
        /// Gets a value indicating whether the user has this apps notifications enabled.
        /// </summary>
        /// <value><c>true</c> if notifications enabled; otherwise, <c>false</c>.</value>
        public NotificationsEnabledState NotificationsEnabled
        {
            get
            {
                // Below level 24, and on any non-Android platform where DeviceSdkLevel is -1, the
                // state is Unknown and no Java calls are made.
                if (DeviceSdkLevel >= MinCheckNotificationsEnabledAndroidSdkLevel)
                {
                    // Each Java handle is released by its using block;
                    // NotificationManagerCompat.from takes the current Unity activity as its
                    // context.
                    using (AndroidJavaClass NotificationCompatClass = new AndroidJavaClass("android.support.v4.app.NotificationManagerCompat"))
                    using (AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
                    using (AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    using (AndroidJavaObject NotificationCompatObject = NotificationCompatClass.CallStatic<AndroidJavaObject>("from", currentActivity))
                    {
                        bool enabled = NotificationCompatObject.Call<bool>("areNotificationsEnabled");
                        return enabled ? NotificationsEnabledState.Enabled : NotificationsEnabledState.Disabled;
                    }
                }
                else
                {
                    return NotificationsEnabledState.Unknown;
                }
            }
        }

        int DeviceSdkLevel
        {
            get
            {
                if(Application.platform == RuntimePlatform.Android)
                {
                    using(AndroidJavaClass VERSION = new AndroidJavaClass("android.os.Build$VERSION"))
                    {
                        return VERSION.GetStatic<int>("SDK_INT");
                    }                
                }
                else
                {
                    // Returning -1 keeps non-Android platforms such as the editor below the
                    // level-24 threshold.
                    return -1;
                }
            }
        }
    }
}
