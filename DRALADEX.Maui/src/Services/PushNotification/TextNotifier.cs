using Android.App;
using Android.Content;
using AndroidX.Core.App;
using Newtonsoft.Json;
using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification
{
    /// <summary>
    /// Posts a chat or lessons push as a text notification with the payload's "title" and "body";
    /// its tap carries the type and payload to MainActivity.
    /// </summary>
    internal class TextNotifier : INotifier
    {
        private const string ChannelId = "DRALADEX";
        private readonly NotificationManager _notificationManager;
        private readonly PushNotificationType _pushNotificationType;

        public TextNotifier(PushNotificationType pushNotificationType)
        {
            _pushNotificationType = pushNotificationType;
            _notificationManager = (NotificationManager)global::Android.App.Application.Context.GetSystemService(Context.NotificationService);
        }

        private int NotificationId => 10 + (int)_pushNotificationType;

        public void ShowNotification(string payload)
        {
            var contents = JsonConvert.DeserializeObject<Dictionary<string, string>>(payload);
            contents.TryGetValue("title", out var title);
            contents.TryGetValue("body", out var text);

            var intent = new Intent(global::Android.App.Application.Context, typeof(MainActivity));
            intent.SetFlags(ActivityFlags.NewTask);
            intent.PutExtra("type", _pushNotificationType.ToString());
            intent.PutExtra("payload", payload);
            intent.SetAction("PushNotification");

            var builder = new NotificationCompat.Builder(global::Android.App.Application.Context)
                .SetContentTitle(title)
                .SetContentText(text)
                .SetSmallIcon(Resource.Drawable.draladex_logo_push_notification)
                .SetAutoCancel(true)
                .SetContentIntent(PendingIntent.GetActivity(global::Android.App.Application.Context, NotificationId, intent,
                    PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable))
                .SetStyle(new NotificationCompat.BigTextStyle().BigText(text));
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.O)
            {
                _notificationManager.CreateNotificationChannel(new NotificationChannel(ChannelId, _pushNotificationType.ToString(), NotificationImportance.High));
                builder.SetChannelId(ChannelId);
            }

            _notificationManager.Notify(NotificationId, builder.Build());
        }

        public void CancelNotification()
        {
            _notificationManager.Cancel(NotificationId);
        }
    }
}
