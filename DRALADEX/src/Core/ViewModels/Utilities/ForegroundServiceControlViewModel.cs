using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Utilities;

/// <summary>
/// View model of the ForegroundServiceControl page.
/// </summary>
public class ForegroundServiceControlViewModel : PropertyChangedHandlerBase
{
}
