using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Views;

/// <summary>
/// The top banner of the home screen.
/// </summary>
public partial class TopBannerView : ContentView
{
    public TopBannerView()
    {
        BindingContext = Startup.ServiceProvider.GetService<TopBannerViewModel>();
        InitializeComponent();
    }
}
