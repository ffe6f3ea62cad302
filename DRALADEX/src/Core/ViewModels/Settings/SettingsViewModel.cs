using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Settings;

/// <summary>
/// View model of the Settings page.
/// </summary>
public class SettingsViewModel : PropertyChangedHandlerBase
{
}
