using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.ActiveHealth;

/// <summary>
/// View model of the WellbeingDataDebug page.
/// </summary>
public class WellbeingDataDebugViewModel : PropertyChangedHandlerBase
{
}
