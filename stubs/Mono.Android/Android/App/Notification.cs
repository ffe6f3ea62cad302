// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.App
{
    /// <summary>
    /// A notification as a notification builder made it.
    /// </summary>
    public class Notification : Java.Lang.Object
    {
        /// <summary>
        /// Category of incoming direct messages.
        /// </summary>
        public const string CategoryMessage = "msg";

        /// <summary>
        /// The channel the notification is posted to.
        /// </summary>
        public string ChannelId { get; init; }

        /// <summary>
        /// The title.
        /// </summary>
        public string ContentTitle { get; init; }

        /// <summary>
        /// The text.
        /// </summary>
        public string ContentText { get; init; }

        /// <summary>
        /// The long text shown when the notification is expanded, or null.
        /// </summary>
        public string BigText { get; init; }

        /// <summary>
        /// The resource id of the small icon.
        /// </summary>
        public int Icon { get; init; }

        /// <summary>
        /// The priority on devices without channels.
        /// </summary>
        public int Priority { get; init; }

        /// <summary>
        /// The category.
        /// </summary>
        public string Category { get; init; }

        /// <summary>
        /// Whether a tap removes the notification.
        /// </summary>
        public bool AutoCancel { get; init; }

        /// <summary>
        /// How much the lock screen shows.
        /// </summary>
        public NotificationVisibility Visibility { get; init; }

        /// <summary>
        /// The vibration pattern in milliseconds, off and on in turn.
        /// </summary>
        public long[] Vibrate { get; init; }

        /// <summary>
        /// The sound played.
        /// </summary>
        public Net.Uri Sound { get; init; }

        /// <summary>
        /// What a tap fires.
        /// </summary>
        public PendingIntent ContentIntent { get; init; }
    }
}
