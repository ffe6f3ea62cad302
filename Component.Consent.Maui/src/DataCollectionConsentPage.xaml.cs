/*
 * Code-behind for a data-collection consent page. The constructor binds the view model, builds the
 * XAML and sets the buttons' bottom margin from the OS major version. When the page disappears, it
 * starts an unawaited check of the feature's consent status and resets the consent navigation
 * stack only when that status is Revoked.
 */
using Microsoft.Maui.Devices;
using System.Diagnostics.CodeAnalysis;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Services;
using Component.Consent.Abstraction;
using Component.Consent.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;
using Component.Consent.Extensions;

namespace Component.Consent.Maui.Views;

[ExcludeFromCodeCoverage]
public partial class DataCollectionConsentPage
{
    public static readonly int Android15ApiLevel = 15;

    private readonly DataCollectionConsentPageViewModel _dataCollectionConsentPageviewModel;
    private readonly IConsentNavigationService _consentNavigationService;
    private readonly IConsentService _consentService;

    public DataCollectionConsentPage(DataCollectionConsentPageViewModel viewModel, IConsentNavigationService consentNavigationService, IConsentService consentService)
    {
        BindingContext = viewModel;
        _dataCollectionConsentPageviewModel = viewModel;
        InitializeComponent();
        this._consentNavigationService = consentNavigationService;
        this._consentService = consentService;
        // Must run after InitializeComponent, because that call assigns ButtonsContainer.
        ApplyPlatformSpecificMargin();
    }

    public void ApplyPlatformSpecificMargin()
    {
        // Only a major version of exactly 15 gets the 38-unit bottom margin; versions 14 or 16
        // take the else branch with zero margin.
        if (DeviceInfo.Version.Major == Android15ApiLevel)
        {
            // Safe Area
            ButtonsContainer.Margin = new Thickness(
                left: 0,
                top: 0,
                right: 0,
                bottom: 38);
        }
        else
        {
            // Safe Area
            ButtonsContainer.Margin = new Thickness(0);
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        // Not awaited, so OnDisappearing returns before the consent lookup finishes.
        ResetConsentNavigationStack().FireAndForgetSafeAsync();
    }

    private async Task ResetConsentNavigationStack()
    {
        // The status is looked up for the feature key held by the view model.
        var currentDataCollectionStatus = await _consentService.GetDataCollectionConsentStatus(_dataCollectionConsentPageviewModel.FeatureKey);

        if (currentDataCollectionStatus == ConsentStatus.Revoked)
        {
            _consentNavigationService.ResetConsentNavigationStack();
        }
    }
}
