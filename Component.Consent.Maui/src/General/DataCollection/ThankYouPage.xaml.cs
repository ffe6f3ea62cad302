/*
 * Shows a thank-you page bound to the given view model, adjusts its button margin by OS version,
 * and runs the view model's close command when the page disappears.
 */
using Component.Consent.Maui.Views.Components;
using Component.Consent.ViewModels.DataCollection;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;

using System.Diagnostics.CodeAnalysis;



namespace Component.Consent.Maui.Views.General.DataCollection;

[ExcludeFromCodeCoverage]
public partial class ThankYouPage
{
    public static readonly int Android15ApiLevel = 15;

    public ThankYouPage(DataCollectionViewModel viewModel)
    {
        this.BindingContext = viewModel;
        InitializeComponent();
        // Runs after InitializeComponent, which creates ButtonsContainer.
        ApplyPlatformSpecificMargin();
    }

    public void ApplyPlatformSpecificMargin()
    {
       
        // Compares the OS major version, on any platform, with the constant; a match adds a
        // 38-unit bottom margin, anything else clears it.
        if (Microsoft.Maui.Devices.DeviceInfo.Version.Major == Android15ApiLevel)
            ButtonsContainer.Margin = new Thickness(0, 0, 0, 38); 
        else
            ButtonsContainer.Margin = new Thickness(0);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // The command is skipped if the binding context is no longer this view model type.
        if (this.BindingContext is DataCollectionViewModel viewModel)
            viewModel.CloseCommand.Execute(this);
    }
}
