// Stand-in for Google Play In-App Review (Xamarin.Google.Android.Play.Review), which exists only in Android builds.
using Android.Content;

namespace Xamarin.Google.Android.Play.Core.Review
{
    /// <summary>
    /// Makes review managers.
    /// </summary>
    public static class ReviewManagerFactory
    {
        private static int _launchedReviewFlows;

        /// <summary>
        /// Whether the store lets the app ask for a review; false unless a test sets it.
        /// </summary>
        public static bool ReviewFlowAvailable { get; set; }

        /// <summary>
        /// How many review flows have been launched.
        /// </summary>
        public static int LaunchedReviewFlows => Volatile.Read(ref _launchedReviewFlows);

        /// <summary>
        /// A review manager for the app of the context.
        /// </summary>
        public static IReviewManager Create(Context context) => new ReviewManager(context);

        internal static void CountLaunchedReviewFlow()
        {
            Interlocked.Increment(ref _launchedReviewFlows);
        }
    }
}
