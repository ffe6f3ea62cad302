using DRALADEX.Core.ViewModels.PairingSetup.BLE;

namespace DRALADEX.Core.Views.PairingSetup.BLE;

/// <summary>
/// The DiscoveredDevicesPage page, bound to its view model.
/// </summary>
public class DiscoveredDevicesPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public DiscoveredDevicesPage(DiscoveredDevicesPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
