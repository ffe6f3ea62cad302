/*
 * Shows a view bound to a view model from the app's service provider and hides two grid columns
 * when the model reports BiCros setup unsupported. Widths are set at construction and again on
 * each change of that property.
 */
using Component.Contracts;
using Component.RemoteControl.MAUI.Helpers;
using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Views;

public partial class CrosBiCrosView : ContentView
{
    private readonly IUiThreadService _uiThread;

    public CrosBiCrosView()
    {
        InitializeComponent();
        CrosBiCrosViewModel crosBiCrosViewModel = Startup.ServiceProvider.GetService<CrosBiCrosViewModel>();
        _uiThread = Startup.ServiceProvider.GetService<IUiThreadService>();
        BindingContext = crosBiCrosViewModel;
        crosBiCrosViewModel.PropertyChanged += OnPropertyChanged;
        // Sets widths for the initial state, since the handler only reacts to later changes.
        UpdateBiCrosWidth(crosBiCrosViewModel);
    }

    private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "IsBiCrosSetupSupported")
        {
            var crosBiCrosViewModel = sender as CrosBiCrosViewModel;
            UpdateBiCrosWidth(crosBiCrosViewModel);
        }
    }

    /// <summary>
    /// Column widths are set through the UI-thread service, so the handler may be invoked from any
    /// thread.
    /// </summary>
    private void UpdateBiCrosWidth(CrosBiCrosViewModel crosBiCrosViewModel) =>
        _uiThread.ExecuteOnUiThread(() =>
        {
            // Star fills the remaining space and Auto fits content; 0 collapses both columns.
            BiCrosColumn.Width = crosBiCrosViewModel.IsBiCrosSetupSupported ? GridLength.Star : 0;
            BicrosMinMaxColumn.Width = crosBiCrosViewModel.IsBiCrosSetupSupported ? GridLength.Auto : 0;
        });

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Skips sizes that LayoutHelper treats as not yet laid out, so no placeholder width is
        // pinned.
        if (LayoutHelper.AreUninitialized(height, width))
        {
            return;
        }
        VerticalSliderLeft.WidthRequest = VerticalSliderLeft.Width;
        VerticalSliderRight.WidthRequest = VerticalSliderRight.Width;
    }
}
