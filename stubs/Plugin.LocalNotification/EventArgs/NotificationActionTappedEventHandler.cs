// Stand-in for the Plugin.LocalNotification package (not served by the registry).
namespace Plugin.LocalNotification.EventArgs
{
    /// <summary>
    /// Handles a tap on a notification.
    /// </summary>
    public delegate void NotificationActionTappedEventHandler(NotificationActionEventArgs e);
}
