using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Views;

/// <summary>
/// The modes banner of the home screen.
/// </summary>
public partial class ModesBannerView : ContentView
{
    public ModesBannerView()
    {
        BindingContext = Startup.ServiceProvider.GetService<ModesBannerViewModel>();
        InitializeComponent();
    }
}
