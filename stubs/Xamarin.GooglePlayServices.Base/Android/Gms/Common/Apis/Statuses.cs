// Stand-in for Google Play Services Base (Xamarin.GooglePlayServices.Base, with its Basement), which exists only in Android builds.
using Android.App;

namespace Android.Gms.Common.Apis
{
    /// <summary>
    /// The status of a Play Services call, with what resolves it if it needs the user.
    /// </summary>
    public class Statuses : Java.Lang.Object
    {
        /// <summary>
        /// Creates the status with the given code.
        /// </summary>
        public Statuses(int statusCode) : this(statusCode, null, null)
        {
        }

        /// <summary>
        /// Creates the status with the given code, message and the intent that resolves it.
        /// </summary>
        public Statuses(int statusCode, string statusMessage, PendingIntent pendingIntent)
        {
            StatusCode = statusCode;
            StatusMessage = statusMessage;
            Resolution = pendingIntent;
        }

        /// <summary>
        /// The CommonStatusCodes code.
        /// </summary>
        public int StatusCode { get; }

        /// <summary>
        /// The message, or null.
        /// </summary>
        public string StatusMessage { get; }

        /// <summary>
        /// The intent that resolves the status, or null.
        /// </summary>
        public PendingIntent Resolution { get; }

        /// <summary>
        /// Starts the resolution from the activity, which gets the result with the request code; nothing happens
        /// without a resolution.
        /// </summary>
        public void StartResolutionForResult(Activity activity, int requestCode)
        {
            if (Resolution == null)
            {
                return;
            }

            activity.StartActivityForResult(Resolution.Intent, requestCode);
        }
    }
}
