/*
 * Debug screen that schedules a fake video-call request as a local notification and clears all
 * notifications. The bound properties supply the title, body, delay and call payload. A trigger
 * fills one shared payload dictionary, using fixed values for null inputs, passes it with a fresh
 * GUID identifier to the notification manager, and shows the manager's response text in Message on
 * the UI thread.
 */
using Component.AudioVideoCall.Services.Utilities;
using Component.Contracts;
using Component.Contracts.Commands;
using DRALADEX.Navigation.MVVM;
using Component.Command;
using VideoCall.Core.Models;

namespace VideoCall.Ui.ViewModels;

public class PushNotificationDebugViewModel : PropertyChangedHandlerBase
{
    private const string sessionID = "sessionID";
    private const string callType = "callType";
    private const string callerName = "callerName";
    
    private readonly ILocalNotificationManager _localNotificationManager;
    private readonly IUiThreadService _uiThreadService;
    /// <summary>
    /// The same dictionary is reused across triggers; each of its three keys is overwritten on
    /// every trigger, so after SetUpPayload it holds exactly those keys.
    /// </summary>
    private readonly IDictionary<string, string> _notificationPayload = new Dictionary<string, string>();

    public string SessionId { get; set; }
    public string CallType { get; set; }
    public string CallerName { get; set; }
    public string Title { get; set; }
    public string BodyText { get; set; }
    public double TimeInterval { get; set; }
    private string _message;
    /// <summary>
    /// Only Message raises change notifications; the input properties are plain auto-properties
    /// that are read when the trigger runs.
    /// </summary>
    public string Message { get => _message; set => SetProperty(ref _message, value); }
    public ICommand TriggerPushCommand { get; set; }
    public ICommand ClearNotificationsCommand { get; set; }
    
    public PushNotificationDebugViewModel(ILocalNotificationManager localNotificationManager,
        IUiThreadService uithreadExecutionService)
    {
        _localNotificationManager = localNotificationManager;
        _uiThreadService = uithreadExecutionService;
        
        InitializeCommands();
    }
    
    private void InitializeCommands()
    {
        // The command parameter is ignored by both commands.
        TriggerPushCommand = new Component.Command.Command(_ => OnTriggerPushClicked());
        ClearNotificationsCommand = new Component.Command.Command(_ => OnClearNotificationsClicked());
    }
    
    private void OnTriggerPushClicked()
    {
        SetUpPayload();
        var notification = new LocalNotificationArgs
        {
            Identifier = Guid.NewGuid().ToString(),
            Title = Title,
            BodyText = BodyText,
            TimeInterval = TimeInterval,
            BadgeCount = 1,
            IsRepeating = false,
            Type = PushNotificationType.VideoCallRequest,
            Payload = _notificationPayload
        };

        _localNotificationManager.ScheduleLocalNotification(notification, out var response);
        // Message is set through the UI-thread service because it raises a property-changed
        // notification that bound views handle.
        _uiThreadService.ExecuteOnUiThread(() => Message = response);
    }

    private void OnClearNotificationsClicked()
    {
        _localNotificationManager.ClearAllNotifications(out var response);
        _uiThreadService.ExecuteOnUiThread(() => Message = response);
    }

    private void SetUpPayload()
    {
        // Only null selects the default; an empty string entered by the user is sent as it is.
        if (SessionId is not null)
        {
            AddKeyAndValueToDictionary(sessionID, SessionId);
        }
        else
        {
            AddKeyAndValueToDictionary(sessionID, "12345");
        }
        if (CallType is not null)
        {
            AddKeyAndValueToDictionary(callType, CallType);
        }
        else
        {
            AddKeyAndValueToDictionary(callType, "VIDEO");
        }
        if (CallerName is not null)
        {
            AddKeyAndValueToDictionary(callerName, CallerName);
        }
        else
        {
            AddKeyAndValueToDictionary(callerName, "Test HCP");
        }
    }


    /// <summary>
    /// Removing first makes this an upsert: Add alone would throw on an existing key, which is the
    /// case on every trigger after the first.
    /// </summary>
    private void AddKeyAndValueToDictionary(string key, string value)
    {
        //if key is present just remove that 
        _notificationPayload.Remove(key);

        //add
        _notificationPayload.Add(key, value);
    }
}
