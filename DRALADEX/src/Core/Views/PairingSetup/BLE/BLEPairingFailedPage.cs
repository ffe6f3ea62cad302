using DRALADEX.Core.ViewModels.PairingSetup.BLE;

namespace DRALADEX.Core.Views.PairingSetup.BLE;

/// <summary>
/// The BLEPairingFailedPage page, bound to its view model.
/// </summary>
public class BLEPairingFailedPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public BLEPairingFailedPage(BLEPairingFailedViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
