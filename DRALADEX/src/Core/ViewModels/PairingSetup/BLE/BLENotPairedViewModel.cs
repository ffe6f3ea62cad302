using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.BLE;

/// <summary>
/// View model of the BLENotPaired page.
/// </summary>
public class BLENotPairedViewModel : PropertyChangedHandlerBase
{
}
