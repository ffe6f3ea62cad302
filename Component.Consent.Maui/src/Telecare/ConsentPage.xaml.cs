/*
 * Shows the operational consent setup screen with its view model as the binding context, adds
 * bottom button spacing and hides the navigation bar when the device's major OS version is exactly
 * 15, and passes back presses to the view model.
 */
using System.Diagnostics.CodeAnalysis;
using Component.Consent.ViewModels.Operational;
using Microsoft.Maui.Devices;

namespace Component.Consent.Maui.Views.Telecare;

[ExcludeFromCodeCoverage]
#pragma warning disable CA1001
public partial class ConsentPage : ContentPage
#pragma warning restore CA1001
{
	private OperationalConsentSetupViewModel _operationalConsentSetupViewModel;

	public static readonly int Android15ApiLevel = 15;

	public ConsentPage(OperationalConsentSetupViewModel telecareViewModel)
	{
		BindingContext = telecareViewModel;
		_operationalConsentSetupViewModel = telecareViewModel;
		// Must run before the two platform adjustments, because it creates the named
		// ButtonsContainer element they change.
		InitializeComponent();
		ApplyPlatformSpecificMargin();
		DisableNavigationBarInPlatformSpecific();
	}

	public void ApplyPlatformSpecificMargin()
	{
		if(DeviceInfo.Version.Major == Android15ApiLevel)
		{
			ButtonsContainer.Margin = new Thickness(0, 0, 0, 38);
		}
		else
		{
			ButtonsContainer.Margin = new Thickness(0);
		}
	}

	public void DisableNavigationBarInPlatformSpecific()
	{
		if(DeviceInfo.Version.Major == Android15ApiLevel)
		{
			NavigationPage.SetHasNavigationBar(this, false);
		}
		else
		{
			NavigationPage.SetHasNavigationBar(this, true);
		}
	}

	protected override bool OnBackButtonPressed()
	{
		_operationalConsentSetupViewModel.OnBackButtonPressed();
		// Returning true marks the back press as handled, so the page is not popped by default.
		return true;
	}
}
