using System.Diagnostics.CodeAnalysis;
using Component.Consent.ViewModels;

namespace Component.Consent.Maui.Views;

/// <summary>
/// Shows the privacy notice in the chosen language.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class PrivacyNoticePage : ContentPage
{
    public PrivacyNoticePage(PrivacyNoticeViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
    }
}
