// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.Content;

namespace Android.App
{
    /// <summary>
    /// A screen of the app.
    /// </summary>
    public class Activity : Context
    {
        private readonly List<(Intent Intent, int RequestCode)> _startedActivitiesForResult = new();

        /// <summary>
        /// The intents and request codes passed to StartActivityForResult, oldest first.
        /// </summary>
        public IReadOnlyList<(Intent Intent, int RequestCode)> StartedActivitiesForResult
        {
            get
            {
                lock (_startedActivitiesForResult)
                {
                    return _startedActivitiesForResult.ToList();
                }
            }
        }

        /// <summary>
        /// Starts the activity the intent names, whose result comes back with the request code; the host records both.
        /// </summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            lock (_startedActivitiesForResult)
            {
                _startedActivitiesForResult.Add((intent, requestCode));
            }
        }
    }
}
