using DRALADEX.Core.ViewModels.Settings.Wellbeing;

namespace DRALADEX.Core.Views.Settings.Wellbeing;

/// <summary>
/// The WellbeingSettingsPage page, bound to its view model.
/// </summary>
public class WellbeingSettingsPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public WellbeingSettingsPage(WellbeingSettingsPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
