// Stand-in for Google Play In-App Review (Xamarin.Google.Android.Play.Review), which exists only in Android builds.
using Android.App;

namespace Xamarin.Google.Android.Play.Core.Review
{
    /// <summary>
    /// Asks the store for the in-app review dialog and shows it.
    /// </summary>
    public interface IReviewManager : IDisposable
    {
        /// <summary>
        /// Asks the store whether a review may be requested; succeeds with a ReviewInfo.
        /// </summary>
        global::Android.Gms.Tasks.Task RequestReviewFlow();

        /// <summary>
        /// Shows the review dialog over the activity; completes when the flow has ended, without telling whether
        /// the dialog was shown.
        /// </summary>
        global::Android.Gms.Tasks.Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo);
    }
}
