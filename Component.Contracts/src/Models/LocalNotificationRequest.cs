using Plugin.LocalNotification;

namespace Component.Contracts.Models
{
    /// <summary>
    /// A local notification to show, or one shown or pending.
    /// </summary>
    public class LocalNotificationRequest
    {
        /// <summary>
        /// The platform category of the notification.
        /// </summary>
        public NotificationCategoryType Category { get; set; }

        public string Title { get; set; }

        public string Body { get; set; }

        /// <summary>
        /// Handed back to the app when the notification is tapped.
        /// </summary>
        public string ReturningData { get; set; }

        public int NotificationId { get; set; }

        /// <summary>
        /// The small icon's resource name; empty gives the app's default.
        /// </summary>
        public string AppIcon { get; set; }

        /// <summary>
        /// The large icon's resource name.
        /// </summary>
        public string FeatureIconName { get; set; }
    }
}
