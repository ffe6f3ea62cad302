// Stand-in for Google Play Services Tasks (Xamarin.GooglePlayServices.Tasks), which exists only in Android builds.
namespace Android.Gms.Tasks
{
    /// <summary>
    /// An operation that completes later with a result or a failure.
    /// </summary>
    public abstract class Task : Java.Lang.Object
    {
        /// <summary>
        /// True once the operation has completed with a result.
        /// </summary>
        public abstract bool IsSuccessful { get; }

        /// <summary>
        /// The result; throws if the operation has not completed or failed (a failure of the given exception class
        /// as it is, any other wrapped in a RuntimeExecutionException).
        /// </summary>
        public abstract Java.Lang.Object GetResult(Java.Lang.Class exceptionType);

        /// <summary>
        /// Calls the listener once the operation has completed, either way; at once if it has.
        /// </summary>
        public abstract Task AddOnCompleteListener(IOnCompleteListener listener);

        /// <summary>
        /// Calls the listener with the result once the operation has succeeded; at once if it has.
        /// </summary>
        public abstract Task AddOnSuccessListener(IOnSuccessListener listener);

        /// <summary>
        /// Calls the listener with the exception once the operation has failed; at once if it has.
        /// </summary>
        public abstract Task AddOnFailureListener(IOnFailureListener listener);
    }
}
