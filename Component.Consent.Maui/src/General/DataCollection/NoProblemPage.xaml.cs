/*
 * Shows a page bound to a data-collection view model, sets the button container's bottom margin
 * from the device's OS major version after the XAML loads, and runs the view model's close command
 * whenever the page disappears.
 */
using System.Diagnostics.CodeAnalysis;
using Component.Consent.ViewModels.DataCollection;
using Microsoft.Maui.Devices;

namespace Component.Consent.Maui.Views.General.DataCollection;

[ExcludeFromCodeCoverage]
public partial class NoProblemPage : ContentPage
{
    public static readonly int Android15ApiLevel = 15;

    public NoProblemPage(DataCollectionViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
        // Must follow InitializeComponent, because ButtonsContainer exists only once the XAML is
        // loaded.
        ApplyPlatformSpecificMargin();
    }
    
    public void ApplyPlatformSpecificMargin()
    {
        // Compares the OS major version, so version 15.x gets a 38-unit bottom margin and every
        // other version gets none.
        if (DeviceInfo.Version.Major == Android15ApiLevel)
        {
            ButtonsContainer.Margin = new Thickness(0, 0, 0, 38);
        }
        else
        {
            ButtonsContainer.Margin = new Thickness(0);
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        if (BindingContext is DataCollectionViewModel viewModel)
        {
            // Runs on every disappearance and passes the page as the command parameter.
            viewModel.CloseCommand.Execute(this);
        }
    }
}
