using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.BLE;

/// <summary>
/// View model of the DiscoveredDevicesPage page.
/// </summary>
public class DiscoveredDevicesPageViewModel : PropertyChangedHandlerBase
{
}
