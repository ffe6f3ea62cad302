using DRALADEX.Core.ViewModels.ProgramSetup;

namespace DRALADEX.Core.Views.ProgramSetup;

/// <summary>
/// The DirectionalHearingConfigurationPage page, bound to its view model.
/// </summary>
public class DirectionalHearingConfigurationPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public DirectionalHearingConfigurationPage(DirectionalHearingConfigurationViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
