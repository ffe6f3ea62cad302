using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.PairingSetup;

/// <summary>
/// View model of the SetupSelection page.
/// </summary>
public class SetupSelectionViewModel : PropertyChangedHandlerBase
{
}
