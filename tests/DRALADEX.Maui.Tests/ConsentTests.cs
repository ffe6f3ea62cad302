using Component.Consent;
using Component.Consent.Abstraction.Services;
using Component.Consent.Maui.Views;
using Component.Consent.Maui.Views.General.Operational;
using Component.Consent.ViewModels.PrivacyManagement;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// Consent in the started app: the fitting country chosen at the start, its data-collection rules
/// as the consent backend stand-in gives them, and the consent settings page.
/// </summary>
[Collection(nameof(StartedApp))]
public class ConsentTests(StartedApp app)
{
    [Fact]
    public async Task CountryChosenAtTheStart_IsTheFittingCountry_WhoseRulesComeFromTheServer_AndTheConsentSettingsOpen()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var fittingCountryService = BasicLocator.CurrentBasic.Resolve<IFittingCountryService>();

        var country = await fittingCountryService.GetFittingCountry();
        var anonymousAllowed = await fittingCountryService.IsAnonymousDataCollectionAllowed(country);
        var pseudonymousAllowed = await fittingCountryService.IsDataCollectionAllowed(country);
        var blacklisted = await fittingCountryService.IsCountryBlacklisted(country);
        var request = await BackendAdmin.WaitForStoredAsync(store => store["ConsentRequests"]?.AsArray()
            .FirstOrDefault(request => (string)request["Call"] == "fitting-country" && (string)request["Subject"] == country.Alpha2Code));
        var rules = await BackendAdmin.WaitForStoredAsync(store => store["FittingCountries"][country.Alpha2Code]);

        await app.Platform.NavigateAsync(ViewPaths.ConsentSettings);
        var settings = (ConsentManagementSettingsPageViewModel)(await app.WaitForPageAsync<ConsentManagementSettingsPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<Component.Contracts.INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<Views.Home.HomePage>();

        Assert.Equal(typeof(WelcomePage), app.ShownPages[0]);
        Assert.Equal("AF", country.Alpha2Code);
        Assert.NotNull(request);
        Assert.Equal(((bool)rules["IsAnonymousDataCollectionAllowed"], (bool?)(bool)rules["IsPseudonymousDataCollectionAllowed"]), (anonymousAllowed, pseudonymousAllowed));
        Assert.False(blacklisted);
        Assert.Equal(["DigitalAssistant", "General", "Telecare"], settings.ConsentSettingsItems.Select(item => item.FeatureKey).Order());
    }
}
