using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.QRCode;

/// <summary>
/// View model of the QRCodeScanning page.
/// </summary>
public class QRCodeScanningViewModel : PropertyChangedHandlerBase
{
}
