using VideoCall.Core.Models;

namespace Component.AudioVideoCall.Services.Utilities
{
    /// <summary>
    /// Represents the VideoCall LocalNotification Manager.
    /// </summary>
    public interface ILocalNotificationManager
    {
        /// <summary>
        /// Clears all local notifications.
        /// </summary>
        /// <param name="responseMessage">The response message.</param>
        void ClearAllNotifications(out string responseMessage);

        /// <summary>
        /// Schedules a local notification.
        /// </summary>
        /// <param name="args">The notification arguments.</param>
        /// <param name="responseMessage">The response message.</param>
        void ScheduleLocalNotification(LocalNotificationArgs args, out string responseMessage);
    }
}
