using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Views;

/// <summary>
/// The streaming tab: source, streaming volume and TV streamer button.
/// </summary>
public partial class StreamingView : ContentView
{
    public StreamingView()
    {
        BindingContext = Startup.ServiceProvider.GetService<StreamingViewModel>();
        InitializeComponent();
    }
}
