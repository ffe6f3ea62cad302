/*
 * Builds the home layout, collects the child views' view models into the home view model's list,
 * then binds the view to it.
 */
using Microsoft.Extensions.DependencyInjection;

using Component.RemoteControl.ViewModels;

namespace Component.RemoteControl.MAUI.Views;

public partial class HomeView : ContentView
{
    public HomeView()
    {
        InitializeComponent();

        HomeViewModel viewModel = Startup.ServiceProvider.GetService<HomeViewModel>();
        // Each cast throws InvalidCastException if that child's binding context isn't a
        // HomeViewChildViewModel.
        viewModel.HomeViewChildViewModels.Add((HomeViewChildViewModel)TabControlView.BindingContext);
        viewModel.HomeViewChildViewModels.Add((HomeViewChildViewModel)ModesBannerView.BindingContext);
        viewModel.HomeViewChildViewModels.Add((HomeViewChildViewModel)TopBannerView.BindingContext);
        viewModel.HomeViewChildViewModels.Add((HomeViewChildViewModel)BannerAlertView.BindingContext);

        BindingContext = viewModel;
    }
}
