using UnityEngine;
using System;

namespace LocalNotifications
{
    /// <summary>
    /// Baselocalnotification type.
    /// </summary>
    [Serializable]
    public abstract class BaseLocalNotification
    {
        /// <summary>
        /// id, title and message are protected so subclass constructors can set them. The public
        /// properties only read them.
        /// </summary>
        [SerializeField]
        protected int id;

        /// <summary>
        /// Gets the notification identifier.
        /// </summary>
        /// <value>The notification identifier.</value>
        public int Id
        {
            get{ return id; }
        }

        [SerializeField]
        protected string title;

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get{ return title; }
        }

        [SerializeField]
        protected string message;

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get{ return message; }
        }

        /// <summary>
        /// Gets the date on which this notification should be fired
        /// </summary>
        /// <value>The fire date.</value>
        public abstract DateTime FireDate { get; }
    }

    /// <summary>
    /// Local notification from timespan.
    /// </summary>
    [Serializable]
    public class LocalNotificationFromTimespan : BaseLocalNotification
    {
        /// <summary>
        /// Counted in seconds from the moment FireDate is read, not from construction.
        /// </summary>
        [SerializeField]
        int fireFromSeconds;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalNotifications.LocalNotificationFromTimespan"/> class.
        /// </summary>
        /// <param name="fireFromSeconds">Fire from seconds.</param>
        /// <param name="setId">Set identifier.</param>
        /// <param name="setTitle">Set title.</param>
        /// <param name="setMessage">Set message.</param>
        public LocalNotificationFromTimespan(int fireFromSeconds, int setId, string setTitle, string setMessage)
        {
            // No range check: zero or negative seconds give a FireDate at or before the moment it
            // is read.
            this.fireFromSeconds = fireFromSeconds;

            id = setId;
            title = setTitle;
            message = setMessage;
        }

        /// <summary>
        /// Gets the fire date for this notification.
        /// </summary>
        /// <value>The fire date.</value>
        public override DateTime FireDate
        { 
            // Recomputed from DateTime.Now on every read. For example, fireFromSeconds 90 read at
            // 10:00:00 gives 10:01:30, so two reads return two different times.
            get { return DateTime.Now.Add(TimeSpan.FromSeconds((double)fireFromSeconds)); } 
        } 
    }

    /// <summary>
    /// Local notification from specific date time.
    /// </summary>
    [Serializable]
    public class LocalNotificationSpecificDateTime : BaseLocalNotification
    {
        /// <summary>
        /// A fixed time. Unlike the timespan variant, FireDate returns the same value on every
        /// read.
        /// </summary>
        [SerializeField]
        DateTime fireDate;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalNotifications.LocalNotificationSpecificDateTime"/> class.
        /// </summary>
        /// <param name="setFireDate">Set fire date.</param>
        /// <param name="setId">Set identifier.</param>
        /// <param name="setTitle">Set title.</param>
        /// <param name="setMessage">Set message.</param>
        public LocalNotificationSpecificDateTime(DateTime setFireDate, int setId, string setTitle, string setMessage)
        {
            fireDate = setFireDate;

            id = setId;
            title = setTitle;
            message = setMessage;
        }

        /// <summary>
        /// Gets the fire date for this notification.
        /// </summary>
        /// <value>The fire date.</value>
        public override DateTime FireDate
        {
            get { return fireDate; }
        }
    }
}
