// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Runtime
{
    /// <summary>
    /// The runtime's environment of the app.
    /// </summary>
    public static class AndroidEnvironment
    {
        /// <summary>
        /// Raised with an exception that escaped the app's code on the main thread, before the app ends.
        /// </summary>
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>
        /// The runtime tells the handlers of the exception; true when one of them handled it.
        /// </summary>
        public static bool RaiseUnhandledException(Exception exception)
        {
            var args = new RaiseThrowableEventArgs(exception);
            UnhandledExceptionRaiser?.Invoke(null, args);
            return args.Handled;
        }
    }
}
