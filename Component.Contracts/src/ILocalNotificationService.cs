using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Shows, lists and clears local notifications.
    /// </summary>
    public interface ILocalNotificationService
    {
        /// <summary>
        /// Raised when the user taps a notification or one of its actions.
        /// </summary>
        event EventHandler<LocalNotificationActionEventArgs>? LocalNotificationActionHandler;

        /// <summary>
        /// Asks for the permission to show notifications; true when granted.
        /// </summary>
        Task<bool> EnableLocalPushNotifications();

        /// <summary>
        /// Shows the notification; true when shown.
        /// </summary>
        Task<bool> ShowNotification(LocalNotificationRequest? notificationRequest);

        /// <summary>
        /// Clears the notifications with the given ids.
        /// </summary>
        bool ClearNotifications(int[] notificationIds);

        /// <summary>
        /// Clears every notification.
        /// </summary>
        bool ClearAllNotifications();

        /// <summary>
        /// The notifications shown and not cleared.
        /// </summary>
        Task<IList<LocalNotificationRequest>> GetAllDeliveredNotifications();

        /// <summary>
        /// The notifications scheduled and not shown yet.
        /// </summary>
        Task<IList<LocalNotificationRequest>> GetAllPendingNotifications();
    }
}
