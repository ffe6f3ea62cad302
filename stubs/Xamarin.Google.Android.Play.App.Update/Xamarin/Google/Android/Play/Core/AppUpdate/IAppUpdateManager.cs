// Stand-in for Google Play In-App Updates (Xamarin.Google.Android.Play.App.Update), which exists only in Android builds.
namespace Xamarin.Google.Android.Play.Core.AppUpdate
{
    /// <summary>
    /// Asks the store about updates of the app.
    /// </summary>
    public interface IAppUpdateManager
    {
        /// <summary>
        /// Succeeds with the AppUpdateInfo.
        /// </summary>
        global::Android.Gms.Tasks.Task GetAppUpdateInfo();
    }
}
