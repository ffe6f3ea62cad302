// Stand-in for the Plugin.LocalNotification package (not served by the registry).
using Plugin.LocalNotification.AndroidOption;
using Plugin.LocalNotification.iOSOption;

namespace Plugin.LocalNotification
{
    /// <summary>
    /// A notification to show.
    /// </summary>
    public class NotificationRequest
    {
        public NotificationCategoryType CategoryType { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Handed back when the notification is tapped.
        /// </summary>
        public string ReturningData { get; set; }

        public int NotificationId { get; set; }

        /// <summary>
        /// Android-only options.
        /// </summary>
        public AndroidOptions Android { get; set; } = new();

        /// <summary>
        /// iOS-only options.
        /// </summary>
        public iOSOptions iOS { get; set; } = new();
    }
}
