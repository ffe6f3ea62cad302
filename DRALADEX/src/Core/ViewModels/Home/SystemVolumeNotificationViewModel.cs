using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Home;

/// <summary>
/// View model of the SystemVolumeNotification page.
/// </summary>
public class SystemVolumeNotificationViewModel : PropertyChangedHandlerBase
{
}
