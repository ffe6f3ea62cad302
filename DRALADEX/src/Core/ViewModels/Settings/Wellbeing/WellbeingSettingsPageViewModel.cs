using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Settings.Wellbeing;

/// <summary>
/// View model of the WellbeingSettingsPage page.
/// </summary>
public class WellbeingSettingsPageViewModel : PropertyChangedHandlerBase
{
}
