using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.QRCode;

/// <summary>
/// View model of the QRCodeScanSuccess page.
/// </summary>
public class QRCodeScanSuccessViewModel : PropertyChangedHandlerBase
{
}
