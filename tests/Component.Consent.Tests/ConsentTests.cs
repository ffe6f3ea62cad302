using System.Globalization;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Exceptions;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Services;
using Component.Consent.Constant;
using Component.Consent.ViewModels;

namespace Component.Consent.Tests;

public class ConsentTests
{
    private const string LegalTexts = """
        {"Identifier":"tc","LegalText":{
          "en":{"Version":"2.1","Title":"Data EN","Text":"Share with {0}"},
          "de":{"Version":"2.1","Title":"Daten DE","Text":"Teilen mit {0}"}}}
        """;

    private sealed class TelecareConfiguration : AbstractConsentConfiguration
    {
        public override string[] FeaturesSupported { get; set; } = { "Telecare" };
        public override UiInfo UiInfo { get; set; } = new UiInfo("TelecareConsentPage", "TelecareDataCollectionPage");
        public override string ServiceNameLink { get; set; } = "telecare";
    }

    private static async Task<TestApp> AppWithTelecare(bool countryAllows = true)
    {
        var app = new TestApp();
        app.Backend.Responses["/api/legal-text/telecare"] = LegalTexts;
        app.Backend.Responses["/api/fitting-country/DE"] =
            $$"""{"CountryCode":"DE","IsPseudonymousDataCollectionAllowed":{{(countryAllows ? "true" : "false")}},"IsAnonymousDataCollectionAllowed":{{(countryAllows ? "true" : "false")}}}""";
        await app.Get<IConsentRegistrationService>().Register("Telecare", new TelecareConfiguration());
        await app.Get<IFittingCountryService>().SaveFittingCountry(new IsoCountry { Alpha2Code = "DE", EnglishShortName = "Germany" });
        return app;
    }

    [Fact]
    public async Task Register_and_deregister_a_feature_configuration()
    {
        var app = new TestApp();
        var registration = app.Get<IConsentRegistrationService>();

        Assert.True(await registration.Register("Telecare", new TelecareConfiguration()));
        Assert.True(await registration.DeRegister("Telecare"));
        Assert.False(await registration.DeRegister("Telecare"));
        Assert.False(await registration.Register(" ", new TelecareConfiguration()));
    }

    [Fact]
    public async Task Management_opens_the_consent_pages()
    {
        var app = new TestApp();
        var management = app.Get<IConsentManagementService>();

        await management.ManageConsents();
        await management.ManageConsents("Telecare");
        await management.ShowPrivacyNotice();
        await management.ShowTermsAndConditions();

        Assert.Equal(new[] { ViewPaths.ConsentSettings, ViewPaths.FeaturePrivacySettings, ViewPaths.PrivacyNoticePage, ViewPaths.TermsAndConditionsPage },
            app.Navigation.Pushed.Select(p => p.Path));
        Assert.Equal("Telecare", app.Navigation.Pushed[1].Parameters.GetValue<string>(StringConstants.FeatureKey));
    }

    [Fact]
    public async Task Operational_and_static_texts_come_in_the_asked_language()
    {
        var texts = new TestApp().Get<IConsentTextService>();
        var german = new CultureInfo("de");

        var digitalAssistant = await texts.GetOperationalConsentText("DigitalAssistant", german);
        var privacy = await texts.GetPrivacyNoticeLegalText(german);
        var terms = await texts.GetTermsAndConditionLegalText(german);

        Assert.Equal(("2.0", "DigitalAssistant_OperationConsent_Title|de", "DigitalAssistant_OperationConsent_Text|de for DigitalAssistant_Title|de"),
            (digitalAssistant.Version, digitalAssistant.Title, digitalAssistant.Text));
        Assert.Equal(("1.0", "PrivacyNoticeLegalTextTitle|de", "de"), (privacy.Version, privacy.Title, privacy.Language));
        Assert.Equal("TermsAndConditionsLegalText|de", terms.Text);
    }

    [Fact]
    public async Task Languages_and_the_user_selected_culture()
    {
        var app = new TestApp();
        var texts = app.Get<IConsentTextService>();

        var languages = (await texts.GetAllOperationalConsentLanguages()).ToList();
        await app.Configuration.SetConfiguration(ConfigurationKeys.SelectedCultureLanguage, new CultureInfo("fr-FR"));
        var selected = await texts.GetUserSelectedCulture();
        await app.Configuration.SetConfiguration(ConfigurationKeys.SelectedCultureLanguage, new CultureInfo("is"));
        CultureInfo.CurrentUICulture = new CultureInfo("is");
        var unsupported = await texts.GetUserSelectedCulture();

        Assert.Equal(33, languages.Count);
        Assert.Contains("pt", await texts.GetAllSupportedLanguages("Telecare"));
        Assert.Equal("Français", selected.NativeName);
        Assert.Equal("en", unsupported.Name);
    }

    [Fact]
    public async Task Data_collection_text_is_fetched_once_then_served_from_the_cache()
    {
        var app = await AppWithTelecare();
        var texts = app.Get<IConsentTextService>();

        var german = await texts.GetDataCollectionConsentText("Telecare", new CultureInfo("de-CH"));
        app.Connectivity.IsConnected = false;
        var cachedEnglish = await texts.GetDataCollectionConsentText("Telecare", new CultureInfo("en"));
        var missingOffline = await texts.GetDataCollectionConsentText("Telecare", new CultureInfo("it"));
        app.Connectivity.IsConnected = true;
        var fallback = await texts.GetDataCollectionConsentText("Telecare", new CultureInfo("it"));

        Assert.Equal(("Daten DE", "2.1"), (german.Title, german.Version));
        Assert.Equal("?country=DE", app.Backend.Requests[0].Query);
        Assert.Equal("Data EN", cachedEnglish.Title);
        Assert.Null(missingOffline);
        Assert.Equal("en", fallback.Language);
        Assert.Equal(2, app.Backend.Requests.Count(r => r.AbsolutePath == "/api/legal-text/telecare"));
    }

    [Fact]
    public async Task A_minor_version_change_replaces_the_consented_text_and_is_reported()
    {
        var app = await AppWithTelecare();
        var texts = app.Get<IConsentTextService>();
        await texts.SaveConsentedDataCollectionText("Telecare", new LegalTextElement { Language = "de", Version = "2.0", Title = "old" });
        var changed = new TaskCompletionSource<ConsentedTextVersionChangedEventArgs>();
        texts.ConsentedTextVersionChanged += (_, e) => changed.TrySetResult(e);

        texts.StartTrackingConsentedTextVersionChange("Telecare");
        var args = await changed.Task.WaitAsync(TimeSpan.FromSeconds(5));

        Assert.Equal((new Version(2, 0), new Version(2, 1)), (args.OldVersion, args.NewVersion));
        Assert.Equal("Daten DE", (await texts.RetrieveConsentedDataCollectionText("Telecare")).Title);
    }

    [Fact]
    public async Task Operational_consent_is_asked_on_the_feature_page_and_stored()
    {
        var app = await AppWithTelecare();
        var consent = app.Get<IConsentService>();
        var changes = new List<ConsentStatusChangedEventArgs>();
        consent.ConsentStatusChanged += (_, e) => changes.Add(e);
        app.Navigation.Navigated += _ => app.Get<IConsentNavigationService>().CompleteConsentAsync(ConsentStatus.Consented);

        var status = await consent.RequestConsentFromUser("Telecare");
        var again = await consent.RequestConsentFromUser("Telecare");

        Assert.Equal((ConsentStatus.Consented, ConsentStatus.Consented), (status, again));
        Assert.Equal("TelecareConsentPage", Assert.Single(app.Navigation.Pushed).Path);
        Assert.Equal(1, app.Navigation.BackCount);
        Assert.Equal((ConsentStatus.NotRequested, ConsentStatus.Consented), (changes[0].OldConsentStatus, Assert.Single(changes).NewConsentStatus));
        Assert.False(await consent.IsConsentRequired("Telecare"));
        await Assert.ThrowsAsync<ConsentConfigurationNotRegisteredException>(() => consent.RequestConsentFromUser("Unknown"));
    }

    [Fact]
    public async Task Data_collection_consent_allows_collection_and_keeps_the_consented_text()
    {
        var app = await AppWithTelecare();
        var consent = app.Get<IConsentService>();
        await consent.UpdateConsent("Telecare", ConsentStatus.Consented);
        app.Navigation.Navigated += _ => app.Get<IConsentNavigationService>().CompleteConsentAsync(ConsentStatus.Consented);
        CultureInfo.CurrentUICulture = new CultureInfo("de");

        var status = await consent.RequestDataCollectionConsentFromUser("Telecare");

        Assert.Equal(ConsentStatus.Consented, status);
        Assert.Equal("TelecareDataCollectionPage", app.Navigation.Pushed.Single().Path);
        Assert.True(await consent.IsDataCollectionAllowed("Telecare"));
        Assert.Equal("2.1", (await app.Get<IConsentTextService>().RetrieveConsentedDataCollectionText("Telecare")).Version);

        await consent.ResetAllConsentStatus();
        Assert.False(await consent.IsDataCollectionAllowed("Telecare"));
        Assert.Null(await app.Get<IConsentTextService>().RetrieveConsentedDataCollectionText("Telecare"));
    }

    [Fact]
    public async Task Data_collection_consent_is_refused_without_its_preconditions()
    {
        var app = await AppWithTelecare(countryAllows: false);
        var consent = app.Get<IConsentService>();

        await Assert.ThrowsAsync<OperationalConsentNotConsentedException>(() => consent.RequestDataCollectionConsentFromUser("Telecare"));
        await consent.UpdateConsent("Telecare", ConsentStatus.Consented);
        app.Connectivity.IsConnected = false;
        await Assert.ThrowsAsync<InternetNotConnectedException>(() => consent.RequestDataCollectionConsentFromUser("Telecare"));
        app.Connectivity.IsConnected = true;
        await Assert.ThrowsAsync<FittingCountryBlacklistedDataCollectionException>(() => consent.RequestDataCollectionConsentFromUser("Telecare"));

        Assert.Equal(ConsentStatus.Blacklisted, await consent.GetDataCollectionConsentStatus("Telecare"));
        Assert.Empty(app.Navigation.Pushed);
    }

    [Fact]
    public async Task Fitting_country_rules_come_from_the_backend_once()
    {
        var app = await AppWithTelecare();
        var countries = app.Get<IFittingCountryService>();
        var germany = await countries.GetFittingCountry();

        Assert.True(await countries.IsAnonymousDataCollectionAllowed(germany));
        Assert.True(await countries.IsDataCollectionAllowed(germany));
        Assert.False(await countries.IsCountryBlacklisted(germany));
        Assert.Null(await countries.IsDataCollectionAllowed(null));
        Assert.Single(app.Backend.Requests);
        Assert.Contains(await countries.GetAllCountries(), c => c.Alpha2Code == "DE");
    }

    [Fact]
    public async Task Data_collection_notification_offers_sharing_and_declining()
    {
        var app = await AppWithTelecare();
        var consent = app.Get<IConsentService>();

        await consent.ShowDataCollectionConsentNotification("Telecare");
        var (path, viewModel) = Assert.Single(app.Popups.Shown);
        await ((DataCollectionConsentPopUpViewModel)viewModel).DeniededCommand.ExecuteAsync(null);

        Assert.Equal(ViewPaths.DataCollectionConsentPopUp, path);
        Assert.Equal(ConsentStatus.Declined, await consent.GetDataCollectionConsentStatus("Telecare"));
    }

    [Fact]
    public async Task Privacy_notice_shows_the_selected_language_and_follows_a_change()
    {
        var app = new TestApp();
        await app.Configuration.SetConfiguration(ConfigurationKeys.SelectedCultureLanguage, new CultureInfo("de"));
        var viewModel = app.Get<PrivacyNoticeViewModel>();

        await viewModel.OnNavigatedTo(null);
        var germanTitle = viewModel.Title;
        await viewModel.OnLanguageChanged(new CultureInfo("fr"));

        Assert.Equal(33, viewModel.Languages.Count);
        Assert.Equal("PrivacyNoticeLegalTextTitle|de", germanTitle);
        Assert.Equal("PrivacyNoticeLegalText|fr", viewModel.LegalText);
    }
}
