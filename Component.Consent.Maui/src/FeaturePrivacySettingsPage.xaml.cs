/*
 * Shows the feature privacy settings page, with its XAML bound to the view model the caller passes
 * in.
 */
using Component.Consent.Maui.Views.Behaviors;
using Component.Consent.Models;
using Component.Consent.ViewModels.PrivacyManagement.FeaturePrivacySettings;

namespace Component.Consent.Maui.Views;

public partial class FeaturePrivacySettingsPage : ContentPage
{
    public FeaturePrivacySettingsPage(FeaturePrivacySettingsViewModel viewModel)
    {
        // Set before InitializeComponent, so elements built from the XAML inherit the view model
        // as they are created.
        BindingContext = viewModel;

        InitializeComponent();
    }
}
