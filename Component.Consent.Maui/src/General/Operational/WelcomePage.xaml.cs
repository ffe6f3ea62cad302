/*
 * Shows the welcome page bound to the injected consent view model and keeps the system back button
 * from leaving it.
 */
using System.Diagnostics.CodeAnalysis;
using Component.Consent.ViewModels;

namespace Component.Consent.Maui.Views.General.Operational;

[ExcludeFromCodeCoverage]
public partial class WelcomePage : ContentPage
{
    public WelcomePage(GeneralConsentViewModel viewModel)
    {
        // Set before InitializeComponent so the XAML bindings find the view model as they are
        // created.
        BindingContext = viewModel;
        
        InitializeComponent();
    }
    
    protected override bool OnBackButtonPressed()
    {
        // Returning true marks the press as handled, so the page is not popped.
        return true;
    }
}
