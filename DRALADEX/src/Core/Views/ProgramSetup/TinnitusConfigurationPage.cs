using DRALADEX.Core.ViewModels.ProgramSetup;

namespace DRALADEX.Core.Views.ProgramSetup;

/// <summary>
/// The TinnitusConfigurationPage page, bound to its view model.
/// </summary>
public class TinnitusConfigurationPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public TinnitusConfigurationPage(TinnitusConfigurationViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
