/*
 * Shows the tinnitus volume controls with a view model from the app's service provider, and pins
 * the three vertical sliders to their measured widths after each layout pass.
 */
using Component.RemoteControl.MAUI.Helpers;
using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Component.RemoteControl.MAUI.Views.CustomControls;

namespace Component.RemoteControl.MAUI.Views;

public partial class TinnitusVolumeView : ContentView
{
	public TinnitusVolumeView()
    {
        InitializeComponent();
        // GetService returns null when the view model isn't registered, leaving the view unbound.
        BindingContext = Startup.ServiceProvider.GetService<TinnitusVolumeViewModel>();
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        
        // Skips sizes LayoutHelper reports as uninitialized, so sliders aren't pinned to widths
        // from an unfinished layout.
        if (LayoutHelper.AreUninitialized(height, width))
            return;

        //force width on sliders, otherwise they are too wide on iOS/Android
        VerticalSlider.WidthRequest = VerticalSlider.Width;
        VerticalSliderLeft.WidthRequest = VerticalSliderLeft.Width;
        VerticalSliderRight.WidthRequest = VerticalSliderRight.Width;
    }
}
