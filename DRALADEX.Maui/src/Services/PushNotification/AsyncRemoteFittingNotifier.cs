/*
 * Posts and removes the Android system notification for async remote-fitting pushes.
 * ShowNotification reads the title and body from the JSON payload and builds a high-priority
 * notification whose tap launches MainActivity with the push type and raw payload. It registers
 * the notification channel on Android 8 and later, then posts under one fixed ID, so a newer push
 * replaces the previous notification instead of stacking beside it. CancelNotification removes the
 * notification by that same ID.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using AndroidX.Core.App;
using Log = RENBEVIA.Foundation.Logger.Log;
using Newtonsoft.Json;
using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification
{
    internal class AsyncRemoteFittingNotifier : INotifier
    {
        readonly NotificationManager _notificationManager;
        /// <summary>
        /// This value is both the Notify/Cancel ID and the PendingIntent request code;
        /// FittingNotifier uses 3, so the two kinds of notification never overwrite each other.
        /// </summary>
        public const int AsyncRemoteFittingNotificationId = 1;
        const string ChannelName = "AsyncRemoteFitting";
        /// <summary>
        /// The channel ID "DRALADEX" is shared with FittingNotifier; whichever registers it first fixes
        /// its name and settings, because later CreateNotificationChannel calls do not change
        /// importance or vibration.
        /// </summary>
        readonly string ChannelID = "DRALADEX";

        public AsyncRemoteFittingNotifier()
        {
            _notificationManager = (NotificationManager)(global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.NotificationService));
        }

        public void CancelNotification()
        {
            _notificationManager.Cancel(AsyncRemoteFittingNotificationId);
        }

        public void ShowNotification(string payload)
        {
            Log.Message("Received Async RemoteFitting Notification");

            var pendingIntent = CreateAsyncRemoteFittingPendingIntent(payload);
            // The payload must be a flat JSON object of string values that contains "title" and
            // "body"; if either key is missing, the dictionary indexer throws KeyNotFoundException
            // before anything is posted.
            var notificationContents = JsonConvert.DeserializeObject<Dictionary<string, string>>(payload);
            var title = notificationContents["title"];
            var text = notificationContents["body"];
            // Vibration arrays alternate off and on durations in milliseconds, starting with a
            // delay: wait 100, vibrate 200, pause 300, and so on. SetPriority only takes effect
            // below Android 8, where notification channels do not exist.
            var notificationBuilder =
                new NotificationCompat.Builder(Android.App.Application.Context)
                    .SetContentTitle(title)
                    .SetContentText(text)
                    .SetSmallIcon(Resource.Drawable.draladex_logo_push_notification) //small icon
                    .SetPriority((int)NotificationPriority.High)
                    .SetCategory(Notification.CategoryMessage)
                    .SetAutoCancel(true)
                    .SetVisibility((int)NotificationVisibility.Private)
                    .SetVibrate(new long[] { 100, 200, 300, 400, 500, 400, 300, 200, 400 })
                    .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                    .SetContentIntent(pendingIntent)
                    .SetStyle(new NotificationCompat.BigTextStyle().BigText(text));
            // This must run before Build because it writes the channel ID into the builder; on
            // Android 8 and later, a notification without a valid channel is not shown.
            CreateAsyncRemoteFittingNotificationChannel(notificationBuilder);
            _notificationManager.Notify(AsyncRemoteFittingNotificationId, notificationBuilder.Build());
        }

        private void CreateAsyncRemoteFittingNotificationChannel(NotificationCompat.Builder notificationBuilder)
        {
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.O)
            {
                var channel = new NotificationChannel(ChannelID, ChannelName, NotificationImportance.High);
                channel.EnableLights(true);
                channel.LightColor = (int)Color.LightBlue;
                channel.EnableVibration(true);
                channel.SetVibrationPattern(new long[] { 100, 200, 300, 400, 500, 400, 300, 200, 400 });
                channel.LockscreenVisibility = NotificationVisibility.Private;
                notificationBuilder.SetChannelId(ChannelID);
                _notificationManager.CreateNotificationChannel(channel);
            }
        }

        private PendingIntent CreateAsyncRemoteFittingPendingIntent(string payload)
        {
            var intent = new Intent(global::Android.App.Application.Context, typeof(MainActivity));
            intent.SetFlags(ActivityFlags.NewTask);
            intent.PutExtra("type", PushNotificationType.AsyncRemoteFitting.ToString());
            intent.PutExtra("payload", payload);
            intent.SetAction("PushNotification");
            // UpdateCurrent with the fixed request code makes each new notification overwrite the
            // extras of the previous pending intent, so a tap always delivers the latest payload.
            // Immutable is the mutability flag that Android 12 and later require.
            return PendingIntent.GetActivity(Android.App.Application.Context, AsyncRemoteFittingNotificationId,
                intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
        }
    }
}
