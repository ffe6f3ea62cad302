using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Toolbar;

/// <summary>
/// View model of the RTAppToolbar page.
/// </summary>
public class RTAppToolbarViewModel : PropertyChangedHandlerBase
{
}
