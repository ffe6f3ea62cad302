// Stand-in for Google Play Services Tasks (Xamarin.GooglePlayServices.Tasks), which exists only in Android builds.
namespace Android.Gms.Tasks
{
    /// <summary>
    /// Told when a task succeeds.
    /// </summary>
    public interface IOnSuccessListener
    {
        /// <summary>
        /// The task has succeeded with the result.
        /// </summary>
        void OnSuccess(Java.Lang.Object result);
    }
}
