using DRALADEX.Core.ViewModels.Setup;

namespace DRALADEX.Core.Views.Setup;

/// <summary>
/// The HearingAidSettingsPage page, bound to its view model.
/// </summary>
public class HearingAidSettingsPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public HearingAidSettingsPage(HearingAidSettingsPageViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
