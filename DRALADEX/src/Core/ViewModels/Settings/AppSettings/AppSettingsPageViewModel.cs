using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Settings.AppSettings;

/// <summary>
/// View model of the AppSettingsPage page.
/// </summary>
public class AppSettingsPageViewModel : PropertyChangedHandlerBase
{
}
