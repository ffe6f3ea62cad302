using DRALADEX.Core.ViewModels.PairingSetup.QRCode;

namespace DRALADEX.Core.Views.PairingSetup.QRCode;

/// <summary>
/// The QRCodeScanningPage page, bound to its view model.
/// </summary>
public class QRCodeScanningPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public QRCodeScanningPage(QRCodeScanningViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
