// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.App
{
    /// <summary>
    /// A category of notifications with its own importance, lights and vibration.
    /// </summary>
    public class NotificationChannel : Java.Lang.Object
    {
        private bool _lights;
        private bool _vibration;
        private long[] _vibrationPattern;

        /// <summary>
        /// Creates the channel with the given id, user-visible name and importance.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        /// <summary>
        /// The channel id.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// The user-visible name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// How intrusively notifications are shown.
        /// </summary>
        public NotificationImportance Importance { get; }

        /// <summary>
        /// The notification light's ARGB colour.
        /// </summary>
        public int LightColor { get; set; }

        /// <summary>
        /// How much the lock screen shows.
        /// </summary>
        public NotificationVisibility LockscreenVisibility { get; set; }

        /// <summary>
        /// Switches the notification light on or off.
        /// </summary>
        public void EnableLights(bool lights)
        {
            _lights = lights;
        }

        /// <summary>
        /// Switches vibration on or off.
        /// </summary>
        public void EnableVibration(bool vibration)
        {
            _vibration = vibration;
        }

        /// <summary>
        /// Sets the vibration pattern; a non-empty pattern switches vibration on.
        /// </summary>
        public void SetVibrationPattern(long[] pattern)
        {
            _vibration = pattern is { Length: > 0 };
            _vibrationPattern = pattern;
        }

        /// <summary>
        /// Whether the notification light is on.
        /// </summary>
        public bool ShouldShowLights() => _lights;

        /// <summary>
        /// Whether notifications vibrate.
        /// </summary>
        public bool ShouldVibrate() => _vibration;

        /// <summary>
        /// The vibration pattern in milliseconds.
        /// </summary>
        public long[] GetVibrationPattern() => _vibrationPattern;
    }
}
