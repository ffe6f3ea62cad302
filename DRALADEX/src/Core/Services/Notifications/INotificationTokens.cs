namespace DRALADEX.Core.Services.Notifications;

/// <summary>
/// The tokens that address this device for push notifications.
/// </summary>
public interface INotificationTokens
{
    /// <summary>
    /// The device's push token.
    /// </summary>
    string DeviceToken { get; }
}
