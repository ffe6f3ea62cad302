using System.Diagnostics.CodeAnalysis;
using Component.HaDataProvider.ViewModels;

namespace Component.HaDataProvider.Maui.Views;

/// <summary>
/// The partner's wearing-time consent: its switch, what it means, and a banner when it can't be shared.
/// </summary>
[ExcludeFromCodeCoverage]
public partial class FenroRenConsentPage : ContentPage
{
    public FenroRenConsentPage(FenroRenConsentPageViewModel viewModel)
    {
        BindingContext = viewModel;
        InitializeComponent();
    }

    /// <summary>
    /// Hands the user's switch to the view model. The switch follows the view model one way only,
    /// as the view model's setter asks or syncs, and a value written back would set it again.
    /// </summary>
    private void OnConsentToggled(object sender, ToggledEventArgs e)
    {
        if (BindingContext is FenroRenConsentPageViewModel viewModel && viewModel.IsConsentGranted != e.Value)
        {
            viewModel.IsConsentGranted = e.Value;
        }
    }
}
