using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Utilities;

/// <summary>
/// View model of the LogGeneratorDebug page.
/// </summary>
public class LogGeneratorDebugViewModel : PropertyChangedHandlerBase
{
}
