using UnityEngine;
using System;
using System.Collections.Generic;

namespace LocalNotifications
{
    public static class LocalNotificationManager
    {
        static ILocalNotificationServices localNotificationServices;
        /// <summary>
        /// Stays true from Initialise until the service reports completion. Together with
        /// HasInitialised it makes a second Initialise call throw.
        /// </summary>
        static bool IsInitialising;
        
        /// <summary>
        /// Has the LocalNotificationServices instance been correctly initialised
        /// </summary>
        /// <value><c>true</c> if has initialised; otherwise, <c>false</c>.</value>
        public static bool HasInitialised { get; private set; }

        /// <summary>
        /// Gets the notifications enabled state from the platform specific LocalNotificationServices instance.
        /// </summary>
        /// <value>The state of the notifications enabled.</value>
        public static NotificationsEnabledState NotificationsEnabledState
        {
            // Returns Unknown until Initialise has picked a service. The service itself may still
            // report Unknown.
            get { return localNotificationServices == null ? NotificationsEnabledState.Unknown : localNotificationServices.NotificationsEnabled; }
        }

        /// <summary>
        /// Initialise the instance of ILocalNotificationServices, onComplete should be used to 
        /// progress from Initialising state to Initialised state (eg start scene loading)
        /// </summary>
        /// <param name="onComplete">On complete.</param>
        public static void Initialise(Action onComplete)
        {
            if(IsInitialising || HasInitialised){
                throw new NotSupportedException("Initialise on LocalNotificationManager already called");
            }

            IsInitialising = true;

            // create instance of all implementations of ILocalNotificationServices available
            List<ILocalNotificationServices> localNotificationServiceses = new List<ILocalNotificationServices>();
            // Only types in the interface's own assembly are scanned. The abstract check also
            // skips the interface itself. Each match needs a public parameterless constructor for
            // Activator.CreateInstance.
            Type[] assemblyTypes = typeof(ILocalNotificationServices).Assembly.GetTypes();
            for (int i = 0; i < assemblyTypes.Length; i++)
            {
                if (typeof(ILocalNotificationServices).IsAssignableFrom(assemblyTypes[i]) && !assemblyTypes[i].IsAbstract)
                {
                    localNotificationServiceses.Add((ILocalNotificationServices)Activator.CreateInstance(assemblyTypes[i]));
                }
            }
            
            if (localNotificationServiceses.Count == 0)
                throw new ApplicationException("No implementation of ILocalNotificationServices found. All calls to NotificationManager will error");

            if (localNotificationServiceses.Count > 0)
            {
                // The first implementation found is chosen and its Initialise is started before
                // the extra-implementations check below. So that exception is raised after
                // initialisation has already begun.
                localNotificationServices = localNotificationServiceses[0];
                // HasInitialised is set only in this callback. A service that completes
                // synchronously, as the Android one does, runs onComplete before Initialise
                // returns.
                localNotificationServices.Initialise(() =>
                    {
                        HasInitialised = true;
                        IsInitialising = false;
                        onComplete();
                    });

                if (localNotificationServiceses.Count > 1)
                {
                    throw new ApplicationException("More than one implementation of ILocalNotificationServices found. Only one implementation of ILocalNotificationServices should be available per platform");
                }
            }
        }

        /// <summary>
        /// Schedules a platform specific notification with the properties set within BaseLocalNotification
        /// </summary>
        /// <param name="notification">Notification.</param>
        public static void ScheduleNotification(BaseLocalNotification notification)
        {
            // Scheduling and both cancel calls throw until the service's completion callback has
            // run, including while still initialising.
            if (HasInitialised)
            {
                localNotificationServices.ScheduleLocalNotification(notification);
            }
            else
            {
                throw new ApplicationException("Cannot use LocalNotificationServices until Manager is Initialised");
            }
        }

        /// <summary>
        /// Cancels a notification with the specified identifier (platform specific)
        /// </summary>
        /// <param name="notificationId">Notification identifier.</param>
        public static void CancelNotification(int notificationId)
        {
            if (HasInitialised)
            {
                localNotificationServices.CancelLocalNotification(notificationId);
            }
            else
            {
                throw new ApplicationException("Cannot use LocalNotificationServices until Manager is Initialised");
            }
        }

        /// <summary>
        /// Cancels all notifications (platform specific)
        /// </summary>
        public static void CancelAllNotifications()
        {
            if (HasInitialised)
            {
                localNotificationServices.CancelAllLocalNotifications();
            }
            else
            {
                throw new ApplicationException("Cannot use LocalNotificationServices until Manager is Initialised");
            }
        }
    }
}
