using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Setup;

/// <summary>
/// View model of the HearingAidSettingsPage page.
/// </summary>
public class HearingAidSettingsPageViewModel : PropertyChangedHandlerBase
{
}
