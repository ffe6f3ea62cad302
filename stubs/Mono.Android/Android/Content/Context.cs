// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.App;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views.Accessibility;

namespace Android.Content
{
    /// <summary>
    /// The app's environment: its package, resources and system services.
    /// </summary>
    public class Context : Java.Lang.Object
    {
        /// <summary>
        /// Name of the accessibility system service.
        /// </summary>
        public const string AccessibilityService = "accessibility";

        /// <summary>
        /// Name of the activity manager system service.
        /// </summary>
        public const string ActivityService = "activity";

        /// <summary>
        /// Name of the notification system service.
        /// </summary>
        public const string NotificationService = "notification";

        private readonly Dictionary<string, object> _systemServices;
        private readonly List<Intent> _startedActivities = new();
        private string _packageName;

        /// <summary>
        /// Creates the context with its system services.
        /// </summary>
        public Context()
        {
            _systemServices = new()
            {
                [AccessibilityService] = new AccessibilityManager(),
                [ActivityService] = new ActivityManager(this),
                [NotificationService] = new NotificationManager(),
            };
        }

        /// <summary>
        /// The app's package name, as the host sets it; a context without its own takes the application's.
        /// </summary>
        public string PackageName
        {
            get => _packageName ?? (ApplicationContext == this ? null : ApplicationContext?.PackageName);
            set => _packageName = value;
        }

        /// <summary>
        /// The context of the running application.
        /// </summary>
        public virtual Context ApplicationContext => Application.Context;

        /// <summary>
        /// The app's resources.
        /// </summary>
        public Resources Resources { get; } = new();

        /// <summary>
        /// The intents passed to StartActivity, oldest first.
        /// </summary>
        public IReadOnlyList<Intent> StartedActivities
        {
            get
            {
                lock (_startedActivities)
                {
                    return _startedActivities.ToList();
                }
            }
        }

        /// <summary>
        /// The drawable with the given resource id.
        /// </summary>
        public Drawable GetDrawable(int id) => Resources.GetDrawable(id);

        /// <summary>
        /// The system service with the given name, or null if there is none.
        /// </summary>
        public object GetSystemService(string name) => _systemServices.GetValueOrDefault(name);

        /// <summary>
        /// Starts the activity the intent names; the host records the intent, and an activity of the
        /// app that the intent names by its class is created with it.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            lock (_startedActivities)
            {
                _startedActivities.Add(intent);
            }

            if (intent.ComponentType != null)
            {
                ((Activity)Activator.CreateInstance(intent.ComponentType)).Create(intent);
            }
        }
    }
}
