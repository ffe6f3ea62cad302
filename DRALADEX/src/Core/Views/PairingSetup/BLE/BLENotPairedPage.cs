using DRALADEX.Core.ViewModels.PairingSetup.BLE;

namespace DRALADEX.Core.Views.PairingSetup.BLE;

/// <summary>
/// The BLENotPairedPage page, bound to its view model.
/// </summary>
public class BLENotPairedPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public BLENotPairedPage(BLENotPairedViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
