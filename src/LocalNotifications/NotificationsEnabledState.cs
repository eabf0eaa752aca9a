namespace LocalNotifications
{
    /// <summary>
    /// Whether the player lets the app post notifications; Unknown where the platform can't say.
    /// </summary>
    public enum NotificationsEnabledState
    {
        Unknown,
        Enabled,
        Disabled
    }
}
