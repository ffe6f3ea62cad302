using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.FirmwareUpdateNotification.ViewModels;

/// <summary>
/// View model of the FirmwareUpdateNotificationDebug page.
/// </summary>
public class FirmwareUpdateNotificationDebugViewModel : PropertyChangedHandlerBase
{
}
