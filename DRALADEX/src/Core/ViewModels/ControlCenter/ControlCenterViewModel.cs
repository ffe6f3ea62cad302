using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.ControlCenter;

/// <summary>
/// View model of the ControlCenter page.
/// </summary>
public class ControlCenterViewModel : PropertyChangedHandlerBase
{
}
