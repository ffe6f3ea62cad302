using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Views;

/// <summary>
/// The sound balance tab.
/// </summary>
public partial class SoundBalanceView : ContentView
{
    public SoundBalanceView()
    {
        BindingContext = Startup.ServiceProvider.GetService<SoundBalanceViewModel>();
        InitializeComponent();
    }
}
