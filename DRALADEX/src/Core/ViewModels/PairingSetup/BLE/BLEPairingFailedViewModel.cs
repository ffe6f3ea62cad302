using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.BLE;

/// <summary>
/// View model of the BLEPairingFailed page.
/// </summary>
public class BLEPairingFailedViewModel : PropertyChangedHandlerBase
{
}
