using DRALADEX.Core.ViewModels.Home;

namespace DRALADEX.Maui.Views.Home;

/// <summary>
/// The HomePage page, bound to its view model.
/// </summary>
public class HomePage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public HomePage(HomeViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
