/*
 * Adapts Plugin.LocalNotification's INotificationService to the component's
 * ILocalNotificationService. An AutoMapper mapper built from MappingProfile converts plugin
 * notification lists and tap events into component types. Outgoing requests are built field by
 * field with fixed Android and iOS options. Taps are re-raised through
 * LocalNotificationActionHandler from construction onward.
 */
using AutoMapper;
using Component.Contracts;
using Component.Contracts.Models;
using Plugin.LocalNotification;
using Plugin.LocalNotification.AndroidOption;
using Plugin.LocalNotification.EventArgs;
using Plugin.LocalNotification.iOSOption;

namespace Component.Core.MAUI.Services;

public class PluginLocalNotificationService : ILocalNotificationService
{
    private readonly INotificationService _notificationService;
    private readonly IMapper _mapper;
    /// <summary>
    /// Android small-icon resource used when the request's AppIcon is null or empty.
    /// </summary>
    private const string DefaultAppIconName = "foregroundservicestatusbar";

    public event EventHandler<LocalNotificationActionEventArgs>? LocalNotificationActionHandler;

    public PluginLocalNotificationService(INotificationService notificationService)
    {
        _notificationService = notificationService;
        // Each instance builds its own mapper from MappingProfile. Types not configured in that
        // profile fail at runtime when mapped.
        var mapperConfiguration = new MapperConfiguration(cfg => cfg.AddProfile(new MappingProfile()));
        _mapper = mapperConfiguration.CreateMapper();

        // From here on, every tap on a notification action is forwarded to OnNotificationAction.
        _notificationService.NotificationActionTapped += OnNotificationAction;
    }

    private void OnNotificationAction(NotificationActionEventArgs e)
    {
        // Raised only when there are subscribers. The plugin arguments are mapped to the
        // component's event args first.
        LocalNotificationActionHandler?.Invoke(this, _mapper.Map<LocalNotificationActionEventArgs>(e));
    }

    public Task<bool> EnableLocalPushNotifications()
    {
        return _notificationService.RequestNotificationPermission();
    }

    /// <summary>
    /// A null request returns false without calling the plugin; otherwise the plugin's Show result
    /// is returned.
    /// </summary>
    public async Task<bool> ShowNotification(LocalNotificationRequest? notificationRequest)
    {
        if (notificationRequest is null)
        {
            return false;
        }

        // Category, title, body, returning data and id are copied directly. Android notifications
        // open the app when tapped and use high priority; iOS ones are passive and leave the badge
        // unchanged.
        var platformNotificationRequest = new NotificationRequest
        {
            CategoryType = notificationRequest.Category,
            Title = notificationRequest.Title,
            Description = notificationRequest.Body,
            ReturningData = notificationRequest.ReturningData,
            NotificationId = notificationRequest.NotificationId,
            Android = new AndroidOptions
            {
                IconSmallName = { ResourceName = string.IsNullOrEmpty(notificationRequest.AppIcon) ? DefaultAppIconName : notificationRequest.AppIcon },
                IconLargeName = { ResourceName = notificationRequest.FeatureIconName },
                LaunchAppWhenTapped = true,
                Priority = AndroidPriority.High
            },
            iOS = new iOSOptions
            {
                ApplyBadgeValue = false,
                Priority = iOSPriority.Passive,
                RelevanceScore = 1
            }
        };

        return await _notificationService.Show(platformNotificationRequest);
    }

    public bool ClearNotifications(int[] notificationIds)
    {
        return _notificationService.Clear(notificationIds);
    }

    public bool ClearAllNotifications()
    {
        return _notificationService.ClearAll();
    }

    public async Task<IList<LocalNotificationRequest>> GetAllDeliveredNotifications()
    {
        var list = await _notificationService.GetDeliveredNotificationList();
        // The plugin's list is mapped element by element into component requests, using the same
        // profile as the tap events.
        return _mapper.Map<IList<LocalNotificationRequest>>(list);
    }

    public async Task<IList<LocalNotificationRequest>> GetAllPendingNotifications()
    {
        var list = await _notificationService.GetPendingNotificationList();
        return _mapper.Map<IList<LocalNotificationRequest>>(list);
    }
}
