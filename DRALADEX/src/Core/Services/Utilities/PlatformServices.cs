using DRALADEX.Core.Models;

namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// The platform's services; each platform derives its own.
/// </summary>
public abstract class PlatformServices : IPlatformService, Component.Telecare.Chat.Services.Interfaces.IPlatformNotificationManager,
    Component.Telecare.Chat.Services.Interfaces.IDateTimeHelper
{
    /// <inheritdoc />
    public abstract void OpenSettingsPage();

    /// <summary>
    /// The phone's maker and model.
    /// </summary>
    public abstract string GetDeviceName();

    /// <summary>
    /// The platform's API level.
    /// </summary>
    public abstract int GetApiVersion();

    /// <summary>
    /// Clears the app icon's badge.
    /// </summary>
    public abstract void ClearBadgeCount();

    /// <summary>
    /// Removes all of the app's notifications.
    /// </summary>
    public abstract void ClearAllAppNotifications();

    /// <summary>
    /// Removes the app's notifications that carry the attribute.
    /// </summary>
    public abstract void ClearAppNotification(string attributeName, string attributeValue);

    /// <summary>
    /// Whether the phone shows times in 24-hour format.
    /// </summary>
    public abstract bool IsTimeTwentyFourHourFormat();

    /// <summary>
    /// Whether a push token can be made on this phone, and why not.
    /// </summary>
    public abstract Result<bool> CanGenerateDeviceToken();

    /// <summary>
    /// Makes the push tokens.
    /// </summary>
    public abstract void GenerateTokens(bool isDeviceTokenResetRequired);

    /// <summary>
    /// Whether the push tokens exist.
    /// </summary>
    public abstract bool AreTokensGenerated();
}
