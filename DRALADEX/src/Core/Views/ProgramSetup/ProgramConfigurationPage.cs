using DRALADEX.Core.ViewModels.ProgramSetup;

namespace DRALADEX.Core.Views.ProgramSetup;

/// <summary>
/// The ProgramConfigurationPage page, bound to its view model.
/// </summary>
public class ProgramConfigurationPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public ProgramConfigurationPage(ProgramConfigurationViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
