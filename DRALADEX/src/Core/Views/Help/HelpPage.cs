using DRALADEX.Core.ViewModels.Help;

namespace DRALADEX.Core.Views.Help;

/// <summary>
/// The HelpPage page, bound to its view model.
/// </summary>
public class HelpPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public HelpPage(HelpViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
