// Stand-in for Google Play In-App Updates (Xamarin.Google.Android.Play.App.Update), which exists only in Android builds.
using Android.Content;
using Xamarin.Google.Android.Play.Core.Install.Model;

namespace Xamarin.Google.Android.Play.Core.AppUpdate
{
    /// <summary>
    /// An update manager answering from AppUpdateManagerFactory's state.
    /// </summary>
    internal sealed class AppUpdateManager : Java.Lang.Object, IAppUpdateManager
    {
        private readonly Context _context;

        public AppUpdateManager(Context context)
        {
            _context = context;
        }

        /// <inheritdoc />
        public global::Android.Gms.Tasks.Task GetAppUpdateInfo()
        {
            ArgumentNullException.ThrowIfNull(_context);
            var availableVersionCode = AppUpdateManagerFactory.AvailableVersionCode;
            var source = new global::Android.Gms.Tasks.TaskCompletionSource();
            source.SetResult(new AppUpdateInfo(
                availableVersionCode ?? 0,
                availableVersionCode.HasValue ? UpdateAvailability.UpdateAvailable : UpdateAvailability.UpdateNotAvailable));
            return source.Task;
        }
    }
}
