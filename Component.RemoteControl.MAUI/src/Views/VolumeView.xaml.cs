/*
 * Builds the volume panel view, taking its VolumeViewModel and localization service from the app's
 * service provider and binding to that view model. The view listens to the view model's property
 * changes. Whenever AdjustIndependentlyEnabled changes, it rewrites the accessibility description
 * of SplitMergeLabel from localized strings. After each size allocation with a usable size, the
 * three vertical sliders get their current width written back as their requested width.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Component.Contracts;
using Component.RemoteControl.Helpers;
using Component.RemoteControl.ViewModels;
using Component.RemoteControl.MAUI.Helpers;
using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Views;

public partial class VolumeView : ContentView
{
    private readonly ILocalizationService _localizationService;

    public VolumeView()
    {
        InitializeComponent();

        // The null-forgiving operator assumes a VolumeViewModel is registered with the service
        // provider.
        var viewModel = Startup.ServiceProvider.GetService<VolumeViewModel>()!;

        // Assigned before the SetSplitMergeSemanticProperties call below, which reads it.
        _localizationService = Startup.ServiceProvider.GetService<ILocalizationService>()!;
        viewModel.PropertyChanged += ViewModelPropertyChanged;

        BindingContext = viewModel;
        
        // PropertyChanged only reports later changes, so the description is set once here for the
        // starting value.
        SetSplitMergeSemanticProperties(viewModel.AdjustIndependentlyEnabled);
    }
    
    private void ViewModelPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(VolumeViewModel.AdjustIndependentlyEnabled))
        {
            return;
        }

        // The handler is attached only to the view model resolved in the constructor, so sender is
        // that VolumeViewModel.
        var viewModel = (VolumeViewModel) sender!;

        SetSplitMergeSemanticProperties(viewModel.AdjustIndependentlyEnabled);
    }
    
    // As a workaround for the fact that the split/merge control doesn't change its semantic description,
    // manually keep the description in sync with the enabled property.
    private void SetSplitMergeSemanticProperties(bool adjustIndependentlyEnabled)
    {
        if (adjustIndependentlyEnabled)
        {
            var description = _localizationService.GetLocalizedString("Accessibility_Merge_VolumeSlider_Label");
            // On Android with independent adjustment on, the description is the merge string, a
            // space, then the button string.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                var button = _localizationService.GetLocalizedString("Accessibility_Button");
                description += $" {button}";
            }
            
            SemanticProperties.SetDescription(SplitMergeLabel, description);
        }
        else
        {
            var description = _localizationService.GetLocalizedString("Accessibility_Split_VolumeSlider_Label");
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                var button = _localizationService.GetLocalizedString("Accessibility_Button");
                description += $" {button}";
            }
            
            SemanticProperties.SetDescription(SplitMergeLabel, description);
        }
    }

    private static void HandlePropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (sender is VisualElement view)
        {
            ToggleParentVisibility(view);
        }
    }
    
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // Returns early while LayoutHelper reports the allocated size as uninitialized.
        if (LayoutHelper.AreUninitialized(height, width))
        {
            return;
        }
        
        // Copies each slider's measured width into WidthRequest so later layout passes request
        // that same width.
        VerticalSlider.WidthRequest = VerticalSlider.Width;
        VerticalSliderLeft.WidthRequest = VerticalSliderLeft.Width;
        VerticalSliderRight.WidthRequest = VerticalSliderRight.Width;
    }

    private static void ToggleParentVisibility(Element? element)
    {
        // Only acts when the element's parent is a Layout; both assignments run in one call, so
        // the layout always ends visible.
        if (element?.Parent is Layout layout)
        {
            layout.IsVisible = false;
            layout.IsVisible = true;
        }
    }
}
