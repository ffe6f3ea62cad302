using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup.BLE;

/// <summary>
/// View model of the BLEInstructionsPage page.
/// </summary>
public class BLEInstructionsPageViewModel : PropertyChangedHandlerBase
{
}
