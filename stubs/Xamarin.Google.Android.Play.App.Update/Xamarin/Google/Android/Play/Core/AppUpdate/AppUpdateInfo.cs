// Stand-in for Google Play In-App Updates (Xamarin.Google.Android.Play.App.Update), which exists only in Android builds.
namespace Xamarin.Google.Android.Play.Core.AppUpdate
{
    /// <summary>
    /// What the store knows about an update of the app.
    /// </summary>
    public class AppUpdateInfo : Java.Lang.Object
    {
        private readonly int _availableVersionCode;
        private readonly int _updateAvailability;

        internal AppUpdateInfo(int availableVersionCode, int updateAvailability)
        {
            _availableVersionCode = availableVersionCode;
            _updateAvailability = updateAvailability;
        }

        /// <summary>
        /// The version code of the update, 0 without one.
        /// </summary>
        public int AvailableVersionCode() => _availableVersionCode;

        /// <summary>
        /// An Install.Model.UpdateAvailability code.
        /// </summary>
        public int UpdateAvailability() => _updateAvailability;
    }
}
