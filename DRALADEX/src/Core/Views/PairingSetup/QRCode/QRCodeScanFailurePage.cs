using DRALADEX.Core.ViewModels.PairingSetup.QRCode;

namespace DRALADEX.Core.Views.PairingSetup.QRCode;

/// <summary>
/// The QRCodeScanFailurePage page, bound to its view model.
/// </summary>
public class QRCodeScanFailurePage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public QRCodeScanFailurePage(QRCodeScanFailureViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
