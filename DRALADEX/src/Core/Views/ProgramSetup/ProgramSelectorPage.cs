using DRALADEX.Core.ViewModels.ProgramSetup;

namespace DRALADEX.Core.Views.ProgramSetup;

/// <summary>
/// The ProgramSelectorPage page, bound to its view model.
/// </summary>
public class ProgramSelectorPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public ProgramSelectorPage(ProgramSelectorViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
