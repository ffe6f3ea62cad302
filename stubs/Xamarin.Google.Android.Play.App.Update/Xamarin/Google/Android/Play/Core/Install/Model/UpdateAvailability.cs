// Stand-in for Google Play In-App Updates (Xamarin.Google.Android.Play.App.Update), which exists only in Android builds.
namespace Xamarin.Google.Android.Play.Core.Install.Model
{
    /// <summary>
    /// Whether the store has an update of the app.
    /// </summary>
    public static class UpdateAvailability
    {
        /// <summary>
        /// No update.
        /// </summary>
        public const int UpdateNotAvailable = 1;

        /// <summary>
        /// An update can be installed.
        /// </summary>
        public const int UpdateAvailable = 2;
    }
}
