/*
 * Holds an integer Id paired with a string Data payload.
 */
namespace Assets.SimpleAndroidNotifications.Data
{
    public class NotificationCallback
    {
        public int Id;

        public string Data;
    }
}
