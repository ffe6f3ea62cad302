using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.BLE;

/// <summary>
/// View model of the BlePairing page.
/// </summary>
public class BlePairingViewModel : PropertyChangedHandlerBase
{
}
