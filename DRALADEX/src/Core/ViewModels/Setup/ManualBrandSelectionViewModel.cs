using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Setup;

/// <summary>
/// View model of the ManualBrandSelection page.
/// </summary>
public class ManualBrandSelectionViewModel : PropertyChangedHandlerBase
{
}
