using Component.Contracts;
using DRALADEX.Core.Models;
using ChatConfigurationKeys = Component.Telecare.Chat.ConfigurationKeys;
using LessonsConfigurationKeys = Component.Telecare.Lessons.ConfigurationKeys;

namespace DRALADEX.Core.Services.Backend;

/// <summary>
/// Hands received pushes to the features: the lessons and the chat reload through their
/// configuration flags, any other push is raised as an event.
/// </summary>
public class PushNotificationService : IPushNotificationService
{
    private readonly IConfigurationService _configurationService;

    /// <summary>
    /// Sets the features' flags through the app's configuration.
    /// </summary>
    public PushNotificationService(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }

    /// <summary>
    /// Raised for every push handed to <see cref="NotifyReceivedPushNotification"/>.
    /// </summary>
    public event EventHandler<PushNotificationData> PushNotificationReceived;

    /// <summary>
    /// Marks the lessons as restarted, so the lessons reload them from the server.
    /// </summary>
    public Task HandleLessonRestart() => _configurationService.SetConfiguration(LessonsConfigurationKeys.IsLessonRestarted, true);

    /// <summary>
    /// Asks the chat to fetch its new messages.
    /// </summary>
    public Task HandleChatMessageReceived() => _configurationService.SetConfiguration(ChatConfigurationKeys.ShouldUpdateTelecareChatMessages, true);

    /// <summary>
    /// Tells the listeners of <see cref="PushNotificationReceived"/>.
    /// </summary>
    public void NotifyReceivedPushNotification(PushNotificationData pushNotificationData)
    {
        PushNotificationReceived?.Invoke(this, pushNotificationData);
    }
}
