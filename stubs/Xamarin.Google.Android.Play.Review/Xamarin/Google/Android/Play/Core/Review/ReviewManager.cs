// Stand-in for Google Play In-App Review (Xamarin.Google.Android.Play.Review), which exists only in Android builds.
using Android.App;
using Android.Content;

namespace Xamarin.Google.Android.Play.Core.Review
{
    /// <summary>
    /// A review manager answering from ReviewManagerFactory's state.
    /// </summary>
    internal sealed class ReviewManager : Java.Lang.Object, IReviewManager
    {
        private readonly Context _context;

        public ReviewManager(Context context)
        {
            _context = context;
        }

        /// <inheritdoc />
        public global::Android.Gms.Tasks.Task RequestReviewFlow()
        {
            var source = new global::Android.Gms.Tasks.TaskCompletionSource();
            if (ReviewManagerFactory.ReviewFlowAvailable)
            {
                source.SetResult(new ReviewInfo());
            }
            else
            {
                source.SetException(new InvalidOperationException($"The store offers no review flow to {_context.PackageName}."));
            }

            return source.Task;
        }

        /// <inheritdoc />
        public global::Android.Gms.Tasks.Task LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo)
        {
            ArgumentNullException.ThrowIfNull(activity);
            ArgumentNullException.ThrowIfNull(reviewInfo);
            ReviewManagerFactory.CountLaunchedReviewFlow();
            var source = new global::Android.Gms.Tasks.TaskCompletionSource();
            source.SetResult(null);
            return source.Task;
        }
    }
}
