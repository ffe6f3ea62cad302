using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Views;

/// <summary>
/// The tabs of the home screen, showing the view of the selected tab.
/// </summary>
public partial class TabControlView : ContentView
{
    public TabControlView()
    {
        BindingContext = Startup.ServiceProvider.GetService<TabControlViewModel>();
        InitializeComponent();
    }
}
