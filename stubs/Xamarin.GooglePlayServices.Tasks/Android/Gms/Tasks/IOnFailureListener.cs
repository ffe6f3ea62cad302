// Stand-in for Google Play Services Tasks (Xamarin.GooglePlayServices.Tasks), which exists only in Android builds.
namespace Android.Gms.Tasks
{
    /// <summary>
    /// Told when a task fails.
    /// </summary>
    public interface IOnFailureListener
    {
        /// <summary>
        /// The task has failed with the exception.
        /// </summary>
        void OnFailure(Java.Lang.Exception e);
    }
}
