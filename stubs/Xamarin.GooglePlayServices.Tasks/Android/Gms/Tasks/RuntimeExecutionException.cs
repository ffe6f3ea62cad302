// Stand-in for Google Play Services Tasks (Xamarin.GooglePlayServices.Tasks), which exists only in Android builds.
namespace Android.Gms.Tasks
{
    /// <summary>
    /// Thrown when the result of a failed task is read; wraps the failure.
    /// </summary>
    public class RuntimeExecutionException : Exception
    {
        /// <summary>
        /// Wraps the failure.
        /// </summary>
        public RuntimeExecutionException(Exception cause) : base(cause.Message, cause)
        {
        }
    }
}
