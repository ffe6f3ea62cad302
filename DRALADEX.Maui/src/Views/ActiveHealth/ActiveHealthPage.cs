using DRALADEX.Core.ViewModels.ActiveHealth;

namespace DRALADEX.Maui.Views.ActiveHealth;

/// <summary>
/// The ActiveHealthPage page, bound to its view model.
/// </summary>
public class ActiveHealthPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public ActiveHealthPage(ActiveHealthViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
