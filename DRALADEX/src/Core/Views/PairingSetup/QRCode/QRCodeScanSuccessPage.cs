using DRALADEX.Core.ViewModels.PairingSetup.QRCode;

namespace DRALADEX.Core.Views.PairingSetup.QRCode;

/// <summary>
/// The QRCodeScanSuccessPage page, bound to its view model.
/// </summary>
public class QRCodeScanSuccessPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public QRCodeScanSuccessPage(QRCodeScanSuccessViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
