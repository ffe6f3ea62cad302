using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Imprint;

/// <summary>
/// View model of the AppInfoPage page.
/// </summary>
public class AppInfoPageViewModel : PropertyChangedHandlerBase
{
}
