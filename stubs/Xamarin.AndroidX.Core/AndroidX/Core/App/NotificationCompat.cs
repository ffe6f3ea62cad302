// Stand-in for AndroidX Core (Xamarin.AndroidX.Core), which exists only in Android builds.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    /// <summary>
    /// Builds notifications the same way on every Android version.
    /// </summary>
    public class NotificationCompat : Java.Lang.Object
    {
        /// <summary>
        /// A way of laying out an expanded notification.
        /// </summary>
        public abstract class Style : Java.Lang.Object
        {
        }

        /// <summary>
        /// The expanded layout showing a long text.
        /// </summary>
        public class BigTextStyle : Style
        {
            internal string Text { get; private set; }

            /// <summary>
            /// Sets the long text.
            /// </summary>
            public BigTextStyle BigText(string cs)
            {
                Text = cs;
                return this;
            }
        }

        /// <summary>
        /// Collects a notification's parts and builds it.
        /// </summary>
        public class Builder : Java.Lang.Object
        {
            private string _channelId;
            private string _contentTitle;
            private string _contentText;
            private int _smallIcon;
            private int _priority;
            private string _category;
            private bool _autoCancel;
            private int _visibility;
            private long[] _vibrate;
            private global::Android.Net.Uri _sound;
            private PendingIntent _contentIntent;
            private Style _style;

            /// <summary>
            /// Starts a notification for the app of the context.
            /// </summary>
            public Builder(Context context)
            {
            }

            /// <summary>
            /// Sets the title.
            /// </summary>
            public Builder SetContentTitle(string title)
            {
                _contentTitle = title;
                return this;
            }

            /// <summary>
            /// Sets the text.
            /// </summary>
            public Builder SetContentText(string text)
            {
                _contentText = text;
                return this;
            }

            /// <summary>
            /// Sets the small icon's drawable resource id.
            /// </summary>
            public Builder SetSmallIcon(int icon)
            {
                _smallIcon = icon;
                return this;
            }

            /// <summary>
            /// Sets the priority used on devices without channels.
            /// </summary>
            public Builder SetPriority(int pri)
            {
                _priority = pri;
                return this;
            }

            /// <summary>
            /// Sets the category.
            /// </summary>
            public Builder SetCategory(string category)
            {
                _category = category;
                return this;
            }

            /// <summary>
            /// Sets whether a tap removes the notification.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel)
            {
                _autoCancel = autoCancel;
                return this;
            }

            /// <summary>
            /// Sets how much the lock screen shows.
            /// </summary>
            public Builder SetVisibility(int visibility)
            {
                _visibility = visibility;
                return this;
            }

            /// <summary>
            /// Sets the vibration pattern in milliseconds.
            /// </summary>
            public Builder SetVibrate(long[] pattern)
            {
                _vibrate = pattern;
                return this;
            }

            /// <summary>
            /// Sets the sound.
            /// </summary>
            public Builder SetSound(global::Android.Net.Uri sound)
            {
                _sound = sound;
                return this;
            }

            /// <summary>
            /// Sets what a tap fires.
            /// </summary>
            public Builder SetContentIntent(PendingIntent intent)
            {
                _contentIntent = intent;
                return this;
            }

            /// <summary>
            /// Sets the expanded layout.
            /// </summary>
            public Builder SetStyle(Style style)
            {
                _style = style;
                return this;
            }

            /// <summary>
            /// Sets the channel the notification goes to.
            /// </summary>
            public Builder SetChannelId(string channelId)
            {
                _channelId = channelId;
                return this;
            }

            /// <summary>
            /// The notification.
            /// </summary>
            public Notification Build() => new()
            {
                ChannelId = _channelId,
                ContentTitle = _contentTitle,
                ContentText = _contentText,
                BigText = (_style as BigTextStyle)?.Text,
                Icon = _smallIcon,
                Priority = _priority,
                Category = _category,
                AutoCancel = _autoCancel,
                Visibility = (NotificationVisibility)_visibility,
                Vibrate = _vibrate,
                Sound = _sound,
                ContentIntent = _contentIntent,
            };
        }
    }
}
