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

        /// <summary>
        /// The intent that started the activity.
        /// </summary>
        public Intent Intent { get; set; }

        /// <summary>
        /// Closes the activity: the platform destroys it.
        /// </summary>
        public virtual void Finish() => OnDestroy();

        /// <summary>
        /// Called by the platform when the activity is created.
        /// </summary>
        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// Called by the platform when the activity is destroyed.
        /// </summary>
        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Called by the platform with the answer of an activity started for a result.
        /// </summary>
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        /// <summary>
        /// Called by the platform when the activity is brought up again with a new intent.
        /// </summary>
        protected virtual void OnNewIntent(Intent intent)
        {
        }

        /// <summary>
        /// The platform creates the activity that the intent started.
        /// </summary>
        public void Create(Intent intent)
        {
            Intent = intent;
            OnCreate(null);
        }

        /// <summary>
        /// The platform hands the activity the answer of an activity it started for a result.
        /// </summary>
        public void DeliverActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        /// <summary>
        /// The platform hands the activity a new intent, as a tap on a notification or a link does.
        /// </summary>
        public void DeliverNewIntent(Intent intent) => OnNewIntent(intent);
    }
}
