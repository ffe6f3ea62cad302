using DRALADEX.Core.ViewModels.Settings;

namespace DRALADEX.Core.Views.Settings;

/// <summary>
/// The SettingsPage page, bound to its view model.
/// </summary>
public class SettingsPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public SettingsPage(SettingsViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
