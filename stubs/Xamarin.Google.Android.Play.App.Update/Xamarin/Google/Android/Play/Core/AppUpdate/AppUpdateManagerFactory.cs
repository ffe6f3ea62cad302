// Stand-in for Google Play In-App Updates (Xamarin.Google.Android.Play.App.Update), which exists only in Android builds.
using Android.Content;

namespace Xamarin.Google.Android.Play.Core.AppUpdate
{
    /// <summary>
    /// Makes update managers.
    /// </summary>
    public static class AppUpdateManagerFactory
    {
        /// <summary>
        /// The version code of the update the store offers, or null for none; null unless a test sets it.
        /// </summary>
        public static int? AvailableVersionCode { get; set; }

        /// <summary>
        /// An update manager for the app of the context.
        /// </summary>
        public static IAppUpdateManager Create(Context context) => new AppUpdateManager(context);
    }
}
