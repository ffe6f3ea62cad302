// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Runtime
{
    /// <summary>
    /// An exception that no code of the app caught.
    /// </summary>
    public class RaiseThrowableEventArgs : EventArgs
    {
        /// <summary>
        /// Describes the exception.
        /// </summary>
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        /// <summary>
        /// The exception.
        /// </summary>
        public Exception Exception { get; }

        /// <summary>
        /// Set by a handler that has dealt with the exception, so the app goes on.
        /// </summary>
        public bool Handled { get; set; }
    }
}
