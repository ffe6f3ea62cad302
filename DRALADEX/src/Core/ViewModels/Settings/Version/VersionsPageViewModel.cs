using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Settings.Version;

/// <summary>
/// View model of the VersionsPage page.
/// </summary>
public class VersionsPageViewModel : PropertyChangedHandlerBase
{
}
