using System.Text.Json;
using Component.AudioVideoCall.Services.Utilities;
using Component.Contracts;
using Component.Contracts.Models;
using RENBEVIA.Foundation.TaskExtension;
using VideoCall.Core.Models;

namespace DRALADEX.Core.Services.VideoCall;

/// <summary>
/// Schedules the video call's local notifications through the app's local notification service:
/// each one is shown after its time interval, carrying its type and payload as returning data.
/// </summary>
public class LocalNotificationManager : ILocalNotificationManager
{
    private readonly ILocalNotificationService _localNotificationService;
    private readonly ITaskService _taskService;

    /// <summary>
    /// Creates the manager.
    /// </summary>
    public LocalNotificationManager(ILocalNotificationService localNotificationService, ITaskService taskService)
    {
        _localNotificationService = localNotificationService;
        _taskService = taskService;
    }

    /// <inheritdoc />
    public void ClearAllNotifications(out string responseMessage)
    {
        responseMessage = _localNotificationService.ClearAllNotifications()
            ? "All notifications cleared"
            : "Notifications could not be cleared";
    }

    /// <inheritdoc />
    public void ScheduleLocalNotification(LocalNotificationArgs args, out string responseMessage)
    {
        var request = new LocalNotificationRequest
        {
            NotificationId = args.Identifier.GetHashCode(),
            Title = args.Title,
            Body = args.BodyText,
            ReturningData = JsonSerializer.Serialize(new { type = args.Type.ToString(), payload = args.Payload }),
        };

        ShowAfter(TimeSpan.FromSeconds(args.TimeInterval), request).AsFireAndForget();
        responseMessage = $"Notification {args.Identifier} scheduled in {args.TimeInterval} s";
    }

    private async Task ShowAfter(TimeSpan delay, LocalNotificationRequest request)
    {
        await _taskService.Delay((int)delay.TotalMilliseconds);
        if (!await _localNotificationService.ShowNotification(request))
        {
            RENBEVIA.Foundation.Logger.Log.Error($"Local notification {request.NotificationId} was not shown");
        }
    }
}
