/*
 * Builds the view's XAML layout, then binds it to a view model resolved from the app's service
 * provider.
 */
using Microsoft.Extensions.DependencyInjection;

using Component.RemoteControl.ViewModels;


namespace Component.RemoteControl.MAUI.Views;

public partial class DirectionalHearingView : ContentView
{
    public DirectionalHearingView()
    {
        InitializeComponent();

        BindingContext = Startup.ServiceProvider.GetService<DirectionalHearingViewModel>();
    }
}
