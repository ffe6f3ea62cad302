using DRALADEX.Core.ViewModels.Home;
using HomeView = Component.RemoteControl.MAUI.Views.HomeView;

namespace DRALADEX.Maui.Views.Home;

/// <summary>
/// The home page: the remote control of the connected hearing aids.
/// </summary>
public class HomePage : ContentPage
{
    /// <summary>
    /// Takes its view model and the remote control's home view from the container.
    /// </summary>
    public HomePage(HomeViewModel viewModel, HomeView homeView)
    {
        viewModel.RemoteControl = homeView.BindingContext as INavigableTo;
        BindingContext = viewModel;
        Content = homeView;
    }
}
