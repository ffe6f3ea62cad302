using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Home;

/// <summary>
/// View model of the Home page.
/// </summary>
public class HomeViewModel : PropertyChangedHandlerBase
{
}
