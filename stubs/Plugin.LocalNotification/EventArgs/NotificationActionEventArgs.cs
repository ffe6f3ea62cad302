// Stand-in for the Plugin.LocalNotification package (not served by the registry).
namespace Plugin.LocalNotification.EventArgs
{
    /// <summary>
    /// A tap on a notification (action 0) or one of its actions.
    /// </summary>
    public class NotificationActionEventArgs : System.EventArgs
    {
        public int ActionId { get; set; }

        public NotificationRequest Request { get; set; }
    }
}
