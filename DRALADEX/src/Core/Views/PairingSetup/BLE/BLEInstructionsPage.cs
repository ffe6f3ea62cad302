using DRALADEX.Core.ViewModels.PairingSetup.BLE;

namespace DRALADEX.Core.Views.PairingSetup.BLE;

/// <summary>
/// The BLEInstructionsPage page, bound to its view model.
/// </summary>
public class BLEInstructionsPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public BLEInstructionsPage(BLEInstructionsPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
