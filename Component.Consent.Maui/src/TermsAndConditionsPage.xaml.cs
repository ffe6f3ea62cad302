using System.Diagnostics.CodeAnalysis;
using Component.Consent.ViewModels;

namespace Component.Consent.Maui.Views;

/// <summary>
/// Shows the terms and conditions in the chosen language.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class TermsAndConditionsPage : ContentPage
{
    public TermsAndConditionsPage(TermsAndConditionsViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
    }
}
