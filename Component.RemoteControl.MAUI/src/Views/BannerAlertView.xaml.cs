/*
 * Content view that takes a BannerAlertViewModel from the app's static service provider as its
 * binding context.
 */
using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Views;

public partial class BannerAlertView : ContentView
{
  #region Constructor

  public BannerAlertView()
  {
    // Set before InitializeComponent so XAML bindings see the view model; null if it isn't
    // registered.
    BindingContext = Startup.ServiceProvider.GetService<BannerAlertViewModel>();
    InitializeComponent();
  }

  #endregion Constructor
}
