// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.Content;

namespace Android.App
{
    /// <summary>
    /// The running application.
    /// </summary>
    public class Application : Context
    {
        /// <summary>
        /// The application's context.
        /// </summary>
        public static Context Context { get; set; } = new Application();

        /// <summary>
        /// The application is its own application context.
        /// </summary>
        public override Context ApplicationContext => this;
    }
}
