using DRALADEX.Core.ViewModels.PairingSetup.BLE;

namespace DRALADEX.Core.Views.PairingSetup.BLE;

/// <summary>
/// The BLEPairingPage page, bound to its view model.
/// </summary>
public class BLEPairingPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public BLEPairingPage(BlePairingViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
