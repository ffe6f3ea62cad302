// Stand-in for Google Play Services Tasks (Xamarin.GooglePlayServices.Tasks), which exists only in Android builds.
namespace Android.Gms.Tasks
{
    /// <summary>
    /// Told when a task completes.
    /// </summary>
    public interface IOnCompleteListener
    {
        /// <summary>
        /// The task has completed, successfully or not.
        /// </summary>
        void OnComplete(Task task);
    }
}
