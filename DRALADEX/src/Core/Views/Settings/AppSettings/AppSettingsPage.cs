using DRALADEX.Core.ViewModels.Settings.AppSettings;

namespace DRALADEX.Core.Views.Settings.AppSettings;

/// <summary>
/// The AppSettingsPage page, bound to its view model.
/// </summary>
public class AppSettingsPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public AppSettingsPage(AppSettingsPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
