// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.Content;

namespace Android.App
{
    /// <summary>
    /// A component of the app that the system runs without a screen.
    /// </summary>
    public class Service : Context
    {
        /// <summary>
        /// The service runs in the application's context.
        /// </summary>
        public override Context ApplicationContext => Application.Context;
    }
}
