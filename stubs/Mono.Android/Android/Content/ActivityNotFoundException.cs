// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Content
{
    /// <summary>
    /// Thrown when no activity can handle an intent.
    /// </summary>
    public class ActivityNotFoundException : Exception
    {
        /// <summary>
        /// Creates the exception with the given message.
        /// </summary>
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}
