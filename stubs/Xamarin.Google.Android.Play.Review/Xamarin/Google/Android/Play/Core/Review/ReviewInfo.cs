// Stand-in for Google Play In-App Review (Xamarin.Google.Android.Play.Review), which exists only in Android builds.
namespace Xamarin.Google.Android.Play.Core.Review
{
    /// <summary>
    /// The store's permission to show one review flow.
    /// </summary>
    public class ReviewInfo : Java.Lang.Object
    {
        internal ReviewInfo()
        {
        }
    }
}
