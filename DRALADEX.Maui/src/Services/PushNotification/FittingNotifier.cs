/*
 * Shows the direct remote-fitting system notification and withdraws it automatically.
 * ShowNotification does nothing while a video call activity is running. Otherwise it posts a
 * localized title and body under a fixed ID, registers the shared channel on Android 8 and later,
 * and starts a one-shot 30-second timer. When the timer fires, it cancels the notification unless
 * CancelNotification has already run. _isNotificationCancelled is shared between the calling
 * thread and the timer's thread-pool callback.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using AndroidX.Core.App;
using Component.AudioVideoCall.Droid.Views;
using Component.CloudProMobile.CloudProgrammer.Contracts;
using Component.Contracts;
using DRALADEX.Core.Localization;
using VideoCall.Core.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Logger;
using Timer = System.Timers.Timer;

namespace DRALADEX.Maui.Services.PushNotification;

internal class FittingNotifier : INotifier
{
    public const int FittingNotificationId = 3;
    private const string ChannelName = "Fitting";
    private readonly NotificationManager _notificationManager;
    private readonly IRemoteFittingService _remoteFittingService;
    private readonly ILocalizationService _localizationService;

    private readonly string ChannelID = "DRALADEX";
    private readonly Context _appContext = RTApplication.AppInstance;
    private Timer _notificationTimer;
    /// <summary>
    /// The timeout is in milliseconds: 30000 ms gives 30 seconds between posting and automatic
    /// removal.
    /// </summary>
    private const int NOTIFICATION_TIMEOUT = 30000;
    private bool _isNotificationCancelled;

    public FittingNotifier()
    {
        _localizationService = BasicLocator.CurrentBasic.Resolve<ILocalizationService>();
        _notificationManager = (NotificationManager)(Android.App.Application.Context.GetSystemService(Context.NotificationService));
        _remoteFittingService = BasicLocator.CurrentBasic.Resolve<IRemoteFittingService>();
    }

    public void ShowNotification(string payload)
    {
        Log.Message("Received CxxRemoteFitting Notification");
        if (VideoCallActivity.IsRunning)
        {
            Log.Message("Video/Audio call is already in progress so CxxRemoteFitting Notification explicit handle not required");
            return;
        }

        // Unlike the async notifier, this notifier takes its text from localization and not from
        // the payload; the payload travels only in the tap intent.
        var title = _localizationService.GetLocalizedString(LocalizationKeys.DirectRemoteFittingPushNotificationTitle);
        var text = _localizationService.GetLocalizedString(LocalizationKeys.DirectRemoteFittingPushNotificationBody);

        var pendingIntent = CreatePendingIntent(payload);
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
                .SetStyle(new NotificationCompat.BigTextStyle().BigText(text))
                .SetContentIntent(pendingIntent);

        CreateFittingNotificationChannel(notificationBuilder);
        _notificationManager.Notify(FittingNotificationId, notificationBuilder.Build());
        StartTimer();
    }

    public void CancelNotification()
    {
        _notificationManager.Cancel(FittingNotificationId);
        // Setting this flag tells a pending timer callback that the notification is already gone,
        // so the callback skips its own cancel.
        _isNotificationCancelled = true;
    }

    private void CreateFittingNotificationChannel(NotificationCompat.Builder notificationBuilder)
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

    private PendingIntent CreatePendingIntent(string payload)
    {
        var intent = new Intent(_appContext, typeof(MainActivity));
        // NewTask is needed because the activity is started from the application context and not
        // from an activity.
        intent.AddFlags(ActivityFlags.NewTask);
        intent.PutExtra("FittingNotificationId", FittingNotificationId);
        intent.PutExtra("payload", payload);
        intent.PutExtra("type", PushNotificationType.RemoteFitting.ToString());
        intent.SetAction("PushNotification");
        // Request code 0 with OneShot allows the pending intent to be used once. UpdateCurrent
        // replaces the previous notification's extras, so only the latest payload is delivered.
        return PendingIntent.GetActivity(_appContext, 0, intent, 
            PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
    }

    private void StartTimer()
    {
        // A new notification replaces the earlier timer, so the 30-second window restarts. For
        // example, if the notification is shown at 0 s and again at 20 s, it is removed at 50 s,
        // not at 30 s.
        _notificationTimer?.Dispose();
        _notificationTimer = new Timer(NOTIFICATION_TIMEOUT);
        _notificationTimer.Elapsed += NotificationTimerElapsed;
        _notificationTimer.AutoReset = false;
        _notificationTimer.Start();
        // The flag is cleared only after the timer starts, so a cancel that came before this
        // notification does not suppress the new timeout.
        _isNotificationCancelled = false;
    }

    private void NotificationTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        // Unsubscribing and stopping here make the callback run at most once per timer, even
        // though AutoReset is already false.
        _notificationTimer.Elapsed -= NotificationTimerElapsed;
        _notificationTimer.Stop();
        if (_isNotificationCancelled)
        {
            return;
        }
        CancelNotification();
    }
}
