// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.Content;

namespace Android.App
{
    /// <summary>
    /// An intent handed to the system to be fired later, e.g. when a notification is tapped.
    /// </summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            Context = context;
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }

        /// <summary>
        /// The context that created the pending intent.
        /// </summary>
        public Context Context { get; }

        /// <summary>
        /// The caller's request code.
        /// </summary>
        public int RequestCode { get; }

        /// <summary>
        /// The intent that starts the activity.
        /// </summary>
        public Intent Intent { get; }

        /// <summary>
        /// The options it was created with.
        /// </summary>
        public PendingIntentFlags Flags { get; }

        /// <summary>
        /// A pending intent that starts the activity the intent names.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new(context, requestCode, intent, flags);
    }
}
