// Stand-in for the Plugin.LocalNotification package (not served by the registry).
using Plugin.LocalNotification.EventArgs;

namespace Plugin.LocalNotification
{
    /// <summary>
    /// The notification centre: asks for permission, shows, lists and clears notifications.
    /// </summary>
    public interface INotificationService
    {
        /// <summary>
        /// Raised when the user taps a notification or one of its actions.
        /// </summary>
        event NotificationActionTappedEventHandler NotificationActionTapped;

        /// <summary>
        /// Asks the user for the permission to show notifications; true when granted.
        /// </summary>
        Task<bool> RequestNotificationPermission();

        /// <summary>
        /// Shows the notification; false when notifications are not permitted.
        /// </summary>
        Task<bool> Show(NotificationRequest notificationRequest);

        /// <summary>
        /// Clears the notifications with the given ids; true when any was cleared.
        /// </summary>
        bool Clear(params int[] notificationIdList);

        /// <summary>
        /// Clears every notification.
        /// </summary>
        bool ClearAll();

        /// <summary>
        /// The notifications shown and not cleared.
        /// </summary>
        Task<IList<NotificationRequest>> GetDeliveredNotificationList();

        /// <summary>
        /// The notifications scheduled and not shown yet.
        /// </summary>
        Task<IList<NotificationRequest>> GetPendingNotificationList();
    }
}
