// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Content
{
    /// <summary>
    /// A request to start an activity: its action, data, flags and extras.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        /// <summary>
        /// Shows the data to the user.
        /// </summary>
        public const string ActionView = "android.intent.action.VIEW";

        /// <summary>
        /// Extra holding e-mail addresses.
        /// </summary>
        public const string ExtraEmail = "android.intent.extra.EMAIL";

        /// <summary>
        /// Extra holding a subject line.
        /// </summary>
        public const string ExtraSubject = "android.intent.extra.SUBJECT";

        /// <summary>
        /// Extra holding text.
        /// </summary>
        public const string ExtraText = "android.intent.extra.TEXT";

        private readonly Dictionary<string, object> _extras = new();

        /// <summary>
        /// Creates an empty intent.
        /// </summary>
        public Intent()
        {
        }

        /// <summary>
        /// Creates the intent with the given action.
        /// </summary>
        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>
        /// Creates the intent with the given action and data.
        /// </summary>
        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// Creates the intent that starts the given activity class of the context's package.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        /// <summary>
        /// The action.
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// The data.
        /// </summary>
        public Net.Uri Data { get; private set; }

        /// <summary>
        /// The flags.
        /// </summary>
        public ActivityFlags Flags { get; set; }

        /// <summary>
        /// The activity class the intent names, or null.
        /// </summary>
        public Type ComponentType { get; }

        /// <summary>
        /// Sets the action.
        /// </summary>
        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        public Intent SetData(Net.Uri data)
        {
            Data = data;
            return this;
        }

        /// <summary>
        /// Replaces the flags.
        /// </summary>
        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        /// <summary>
        /// Adds to the flags.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        /// <summary>
        /// Adds a text extra.
        /// </summary>
        public Intent PutExtra(string name, string value) => Put(name, value);

        /// <summary>
        /// Adds a number extra.
        /// </summary>
        public Intent PutExtra(string name, int value) => Put(name, value);

        /// <summary>
        /// Adds a text array extra.
        /// </summary>
        public Intent PutExtra(string name, string[] value) => Put(name, value);

        /// <summary>
        /// The text extra with the given name, or null if there is none or it is not text.
        /// </summary>
        public string GetStringExtra(string name) => _extras.GetValueOrDefault(name) as string;

        /// <summary>
        /// The number extra with the given name, or the default if there is none or it is not a number.
        /// </summary>
        public int GetIntExtra(string name, int defaultValue) =>
            _extras.GetValueOrDefault(name) is int value ? value : defaultValue;

        private Intent Put(string name, object value)
        {
            _extras[name] = value;
            return this;
        }
    }
}
