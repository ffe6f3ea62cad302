using Android.App;
using Android.Content;
using AndroidX.Core.App;
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Droid.Views;
using Newtonsoft.Json;
using VideoCall.Core.Models;

namespace DRALADEX.Maui.Services.PushNotification
{
    /// <summary>
    /// Posts an incoming call of the professional: the caller's name from the payload's "callerName"
    /// and the name of its "callType" (e.g. Video); its tap starts the call screen with the type and payload.
    /// </summary>
    internal class VoipNotifier : INotifier
    {
        public const int VoipNotificationId = 2;
        private const string ChannelId = "DRALADEX";
        private readonly NotificationManager _notificationManager;

        public VoipNotifier()
        {
            _notificationManager = (NotificationManager)global::Android.App.Application.Context.GetSystemService(Context.NotificationService);
        }

        public void ShowNotification(string payload)
        {
            var contents = JsonConvert.DeserializeObject<Dictionary<string, string>>(payload);
            contents.TryGetValue("callerName", out var callerName);
            var callType = JsonConvert.DeserializeObject<VoipPayload>(payload).CallType;

            var intent = new Intent(global::Android.App.Application.Context, typeof(VideoCallActivity));
            intent.SetFlags(ActivityFlags.NewTask);
            intent.PutExtra("type", PushNotificationType.Voip.ToString());
            intent.PutExtra("payload", payload);
            intent.SetAction("PushNotification");

            var builder = new NotificationCompat.Builder(global::Android.App.Application.Context)
                .SetContentTitle(callerName)
                .SetContentText(callType.ToString())
                .SetSmallIcon(Resource.Drawable.draladex_logo_push_notification)
                .SetCategory(Notification.CategoryMessage)
                .SetAutoCancel(true)
                .SetContentIntent(PendingIntent.GetActivity(global::Android.App.Application.Context, VoipNotificationId, intent,
                    PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable));
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.O)
            {
                _notificationManager.CreateNotificationChannel(new NotificationChannel(ChannelId, "Call", NotificationImportance.High));
                builder.SetChannelId(ChannelId);
            }

            _notificationManager.Notify(VoipNotificationId, builder.Build());
        }

        public void CancelNotification()
        {
            _notificationManager.Cancel(VoipNotificationId);
        }
    }
}
