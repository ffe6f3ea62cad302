using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Utilities;

/// <summary>
/// View model of the EnvironmentSwitchDebug page.
/// </summary>
public class EnvironmentSwitchDebugViewModel : PropertyChangedHandlerBase
{
}
