// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.App
{
    /// <summary>
    /// The notifications the app shows in the status bar and the channels they go to.
    /// </summary>
    public class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<int, Notification> _activeNotifications = new();
        private readonly Dictionary<string, NotificationChannel> _channels = new();
        private readonly object _lock = new();

        internal NotificationManager()
        {
        }

        /// <summary>
        /// The notifications shown, by id.
        /// </summary>
        public IReadOnlyDictionary<int, Notification> ActiveNotifications
        {
            get
            {
                lock (_lock)
                {
                    return new Dictionary<int, Notification>(_activeNotifications);
                }
            }
        }

        /// <summary>
        /// Registers the channel; for an existing id only the name changes.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_lock)
            {
                if (_channels.TryGetValue(channel.Id, out var existing))
                {
                    existing.Name = channel.Name;
                    return;
                }

                _channels[channel.Id] = channel;
            }
        }

        /// <summary>
        /// The channel with the given id, or null.
        /// </summary>
        public NotificationChannel GetNotificationChannel(string channelId)
        {
            lock (_lock)
            {
                return _channels.GetValueOrDefault(channelId);
            }
        }

        /// <summary>
        /// Shows the notification under the id, replacing the one shown under it; from Android 8.0 a notification
        /// whose channel is not registered is dropped.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            lock (_lock)
            {
                if (OS.Build.VERSION.SdkInt >= OS.BuildVersionCodes.O &&
                    (notification.ChannelId == null || !_channels.ContainsKey(notification.ChannelId)))
                {
                    return;
                }

                _activeNotifications[id] = notification;
            }
        }

        /// <summary>
        /// Removes the notification shown under the id.
        /// </summary>
        public void Cancel(int id)
        {
            lock (_lock)
            {
                _activeNotifications.Remove(id);
            }
        }

        /// <summary>
        /// Removes every notification the app shows.
        /// </summary>
        public void CancelAll()
        {
            lock (_lock)
            {
                _activeNotifications.Clear();
            }
        }
    }
}
