namespace DRALADEX.Core.Views.FirmwareUpdateNotification;

/// <summary>
/// The FirmwareUpdateNotificationPage page.
/// </summary>
public class FirmwareUpdateNotificationPage : ContentPage
{
}
