// Stand-in for the Plugin.LocalNotification package (not served by the registry).
namespace Plugin.LocalNotification
{
    /// <summary>
    /// The platform category of a notification.
    /// </summary>
    public enum NotificationCategoryType
    {
        None
    }
}
