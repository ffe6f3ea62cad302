using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.QRCode;

/// <summary>
/// View model of the QRCodeScanFailure page.
/// </summary>
public class QRCodeScanFailureViewModel : PropertyChangedHandlerBase
{
}
