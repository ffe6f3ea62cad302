using System.Globalization;
using System.Text.Json.Nodes;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Exceptions;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Services;
using Component.Consent.Configurations;
using Component.Consent.Constant;
using Component.Consent.ViewModels;
using Component.Contracts;
using DRALADEX.Maui.Tests;
using Maui.Essentials.Host;
using Microsoft.Maui.Networking;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.Consent.Tests;

/// <summary>
/// The consent rules of the started app: its Telecare consent, its fitting country (AF, as chosen at
/// the start) and the consent backend stand-in's texts and country rules.
/// </summary>
[Collection(nameof(StartedApp))]
public class ConsentTests(StartedApp app)
{
    private const string Telecare = "Telecare";

    private static T Get<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static HostConnectivity Connectivity => (HostConnectivity)Get<IConnectivity>();

    private static ILocalizationService Localization => Get<ILocalizationService>();

    private static async Task<JsonArray> ConsentRequestsAsync() =>
        (JsonArray)(await BackendAdmin.WaitForStoredAsync(store => store["ConsentRequests"] ?? new JsonArray()));

    /// <summary>
    /// Runs the step with the country as fitting country, and gives the app its country back.
    /// </summary>
    private static async Task InCountryAsync(string code, Func<Task> step)
    {
        var countries = Get<IFittingCountryService>();
        var chosen = await countries.GetFittingCountry();
        await countries.SaveFittingCountry(new IsoCountry { Alpha2Code = code, EnglishShortName = code });
        try
        {
            await step();
        }
        finally
        {
            await countries.SaveFittingCountry(chosen);
        }
    }

    [Fact]
    public async Task Register_and_deregister_a_feature_configuration()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var registration = Get<IConsentRegistrationService>();

        Assert.True(await registration.Register("Lessons", new TelecareConsentConfiguration()));
        Assert.True(await registration.DeRegister("Lessons"));
        Assert.False(await registration.DeRegister("Lessons"));
        Assert.False(await registration.Register(" ", new TelecareConsentConfiguration()));
    }

    [Fact]
    public async Task Operational_and_static_texts_come_in_the_asked_language()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var texts = Get<IConsentTextService>();
        var german = new CultureInfo("de");

        var digitalAssistant = await texts.GetOperationalConsentText("DigitalAssistant", german);
        var privacy = await texts.GetPrivacyNoticeLegalText(german);
        var terms = await texts.GetTermsAndConditionLegalText(german);

        Assert.Equal(("2.0", Localization.GetLocalizedStringByExplicitCultureInfo(german, "DigitalAssistant_OperationConsent_Title"),
                Localization.GetLocalizedStringByExplicitCultureInfo(german, "DigitalAssistant_OperationConsent_Text")
                    .Replace("{0}", Localization.GetLocalizedStringByExplicitCultureInfo(german, "DigitalAssistant_Title"))),
            (digitalAssistant.Version, digitalAssistant.Title, digitalAssistant.Text));
        Assert.Equal(("1.0", Localization.GetLocalizedStringByExplicitCultureInfo(german, "PrivacyNoticeLegalTextTitle"), "de"), (privacy.Version, privacy.Title, privacy.Language));
        Assert.Equal(Localization.GetLocalizedStringByExplicitCultureInfo(german, "TermsAndConditionsLegalText"), terms.Text);
    }

    [Fact]
    public async Task Languages_and_the_user_selected_culture()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var texts = Get<IConsentTextService>();
        var configuration = Get<IConfigurationService>();
        var selected = await configuration.GetConfiguration(ConfigurationKeys.SelectedCultureLanguage);
        var phoneCulture = CultureInfo.CurrentUICulture;
        try
        {
            var languages = (await texts.GetAllOperationalConsentLanguages()).ToList();
            await configuration.SetConfiguration(ConfigurationKeys.SelectedCultureLanguage, new CultureInfo("fr-FR"));
            var french = await texts.GetUserSelectedCulture();
            await configuration.SetConfiguration(ConfigurationKeys.SelectedCultureLanguage, new CultureInfo("is"));
            CultureInfo.CurrentUICulture = new CultureInfo("is");
            var unsupported = await texts.GetUserSelectedCulture();

            Assert.Equal(33, languages.Count);
            Assert.Contains("pt", await texts.GetAllSupportedLanguages(Telecare));
            Assert.Equal("Français", french.NativeName);
            Assert.Equal("en", unsupported.Name);
        }
        finally
        {
            CultureInfo.CurrentUICulture = phoneCulture;
            await configuration.SetConfiguration(ConfigurationKeys.SelectedCultureLanguage, selected);
        }
    }

    [Fact]
    public async Task Data_collection_text_is_fetched_for_the_fitting_country_then_served_from_the_cache()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var texts = Get<IConsentTextService>();

        var english = await texts.GetDataCollectionConsentText(Telecare, new CultureInfo("en"));
        var fetched = (await ConsentRequestsAsync()).Count(request => (string)request["Call"] == "legal-text");
        Connectivity.NetworkAccess = NetworkAccess.None;
        LegalTextElement cachedEnglish, missingOffline;
        try
        {
            cachedEnglish = await texts.GetDataCollectionConsentText(Telecare, new CultureInfo("en"));
            missingOffline = await texts.GetDataCollectionConsentText(Telecare, new CultureInfo("it"));
        }
        finally
        {
            Connectivity.NetworkAccess = NetworkAccess.Internet;
        }

        var fallback = await texts.GetDataCollectionConsentText(Telecare, new CultureInfo("it"));
        var requests = (await ConsentRequestsAsync()).Where(request => (string)request["Call"] == "legal-text").ToList();

        Assert.Equal(("Telecare", "1.0"), (english.Title, english.Version));
        Assert.Equal("Telecare", cachedEnglish.Title);
        Assert.Null(missingOffline);
        Assert.Equal("en", fallback.Language);
        Assert.Equal(fetched + 1, requests.Count);
        Assert.Equal((Telecare, "AF"), ((string)requests[^1]["Subject"], (string)requests[^1]["Country"]));
    }

    [Fact]
    public async Task A_minor_version_change_replaces_the_consented_text_and_is_reported()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var texts = Get<IConsentTextService>();
        var changed = new TaskCompletionSource<ConsentedTextVersionChangedEventArgs>();
        EventHandler<ConsentedTextVersionChangedEventArgs> onChanged = (_, e) => changed.TrySetResult(e);
        texts.ConsentedTextVersionChanged += onChanged;
        try
        {
            await texts.SaveConsentedDataCollectionText(Telecare, new LegalTextElement { Language = "en", Version = "1.0.1", Title = "old" });

            texts.StartTrackingConsentedTextVersionChange(Telecare);
            var args = await changed.Task.WaitAsync(TimeSpan.FromSeconds(20));

            Assert.Equal((new Version(1, 0, 1), new Version(1, 0)), (args.OldVersion, args.NewVersion));
            Assert.Equal("Telecare", (await texts.RetrieveConsentedDataCollectionText(Telecare)).Title);
        }
        finally
        {
            texts.ConsentedTextVersionChanged -= onChanged;
            await texts.ClearConsentedDataCollectionText(Telecare);
        }
    }

    [Fact]
    public async Task A_given_operational_consent_is_not_asked_again_and_an_unregistered_feature_is_refused()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var consent = Get<IConsentService>();
        var changes = new List<ConsentStatusChangedEventArgs>();
        EventHandler<ConsentStatusChangedEventArgs> onChanged = (_, e) => changes.Add(e);
        consent.ConsentStatusChanged += onChanged;
        try
        {
            await consent.UpdateConsent(Telecare, ConsentStatus.Consented);

            Assert.Equal(ConsentStatus.Consented, await consent.RequestConsentFromUser(Telecare));
            Assert.False(await consent.IsConsentRequired(Telecare));
            Assert.Equal((ConsentStatus.NotRequested, ConsentStatus.Consented), (Assert.Single(changes).OldConsentStatus, changes[0].NewConsentStatus));
            await Assert.ThrowsAsync<ConsentConfigurationNotRegisteredException>(() => consent.RequestConsentFromUser("Unknown"));
        }
        finally
        {
            consent.ConsentStatusChanged -= onChanged;
            await consent.UpdateConsent(Telecare, ConsentStatus.NotRequested);
        }

        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
    }

    [Fact]
    public async Task Data_collection_consent_keeps_the_consented_text_allows_collection_only_where_the_country_does_and_a_reset_clears_it()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var consent = Get<IConsentService>();
        var texts = Get<IConsentTextService>();
        try
        {
            await consent.UpdateConsent(Telecare, ConsentStatus.Consented);
            await consent.UpdateDataCollectionConsent(Telecare, ConsentStatus.Consented);

            Assert.Equal("1.0", (await texts.RetrieveConsentedDataCollectionText(Telecare)).Version);
            Assert.False(await consent.IsDataCollectionAllowed(Telecare));
            await InCountryAsync("DE", async () => Assert.True(await consent.IsDataCollectionAllowed(Telecare)));

            await consent.ResetAllConsentStatus();
            await InCountryAsync("DE", async () => Assert.False(await consent.IsDataCollectionAllowed(Telecare)));
            Assert.Null(await texts.RetrieveConsentedDataCollectionText(Telecare));
        }
        finally
        {
            await consent.ResetAllConsentStatus();
        }
    }

    [Fact]
    public async Task Data_collection_consent_is_refused_without_its_preconditions()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var consent = Get<IConsentService>();
        try
        {
            await Assert.ThrowsAsync<OperationalConsentNotConsentedException>(() => consent.RequestDataCollectionConsentFromUser(Telecare));
            await consent.UpdateConsent(Telecare, ConsentStatus.Consented);
            Connectivity.NetworkAccess = NetworkAccess.None;
            try
            {
                await Assert.ThrowsAsync<InternetNotConnectedException>(() => consent.RequestDataCollectionConsentFromUser(Telecare));
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }

            await InCountryAsync("CN", async () =>
            {
                await Assert.ThrowsAsync<FittingCountryBlacklistedDataCollectionException>(() => consent.RequestDataCollectionConsentFromUser(Telecare));
                Assert.Equal(ConsentStatus.Blacklisted, await consent.GetDataCollectionConsentStatus(Telecare));
            });
            Assert.IsType<DRALADEX.Maui.Views.Home.HomePage>(await app.Platform.ShownPageAsync());
        }
        finally
        {
            await consent.ResetAllConsentStatus();
        }
    }

    [Fact]
    public async Task Fitting_country_rules_come_from_the_backend_once()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var countries = Get<IFittingCountryService>();
        var germany = (await countries.GetAllCountries()).Single(country => country.Alpha2Code == "DE");

        Assert.True(await countries.IsAnonymousDataCollectionAllowed(germany));
        Assert.True(await countries.IsDataCollectionAllowed(germany));
        Assert.False(await countries.IsCountryBlacklisted(germany));
        Assert.Null(await countries.IsDataCollectionAllowed(null));
        Assert.Single(await ConsentRequestsAsync(), request => (string)request["Call"] == "fitting-country" && (string)request["Subject"] == "DE");
    }

    [Fact]
    public async Task Privacy_notice_shows_the_selected_language_and_follows_a_change()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var configuration = Get<IConfigurationService>();
        var selected = await configuration.GetConfiguration(ConfigurationKeys.SelectedCultureLanguage);
        await configuration.SetConfiguration(ConfigurationKeys.SelectedCultureLanguage, new CultureInfo("de"));
        try
        {
            var viewModel = Get<PrivacyNoticeViewModel>();

            await viewModel.OnNavigatedTo(null);
            var germanTitle = viewModel.Title;
            await viewModel.OnLanguageChanged(new CultureInfo("fr"));

            Assert.Equal(33, viewModel.Languages.Count);
            Assert.Equal(Localization.GetLocalizedStringByExplicitCultureInfo(new CultureInfo("de"), "PrivacyNoticeLegalTextTitle"), germanTitle);
            Assert.Equal(Localization.GetLocalizedStringByExplicitCultureInfo(new CultureInfo("fr"), "PrivacyNoticeLegalText"), viewModel.LegalText);
        }
        finally
        {
            await configuration.SetConfiguration(ConfigurationKeys.SelectedCultureLanguage, selected);
        }
    }
}
