using DRALADEX.Core.ViewModels.ProgramSetup;

namespace DRALADEX.Core.Views.ProgramSetup;

/// <summary>
/// The UniversalTinnitusConfigurationPage page, bound to its view model.
/// </summary>
public class UniversalTinnitusConfigurationPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public UniversalTinnitusConfigurationPage(UniversalTinnitusConfigurationViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
