using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Services;
using Component.Consent.Maui.Views;
using Component.Consent.Maui.Views.Components;
using Component.Consent.Maui.Views.General.DataCollection;
using Component.Consent.Maui.Views.General.Operational;
using Component.Consent.Maui.Views.Telecare;
using Component.Consent.ViewModels;
using Component.Consent.ViewModels.DataCollection;
using Component.Consent.ViewModels.Operational;
using Component.Contracts;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using Mopups.Services;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.Consent.Maui.Tests;

/// <summary>
/// The consent pages of the started app for its Telecare consent, with the consent backend
/// stand-in's texts; every test starts and ends on the home page with the consent not requested.
/// </summary>
[Collection(nameof(StartedApp))]
public class ConsentViewsTests(StartedApp app)
{
    private const string Telecare = "Telecare";

    private static T Get<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private Task Ui(Func<Task> work) => app.Platform.MainThread.InvokeOnMainThreadAsync(work);

    private Task Ui(Action work) => app.Platform.MainThread.InvokeOnMainThreadAsync(work);

    /// <summary>
    /// Runs the test from the home page, and brings the app back there with no popup and the
    /// Telecare consent not requested.
    /// </summary>
    private async Task FromHomeAsync(Func<Task> test)
    {
        await app.WaitForPageAsync<HomePage>();
        try
        {
            await test();
        }
        finally
        {
            await Ui(() => MopupService.Instance.PopAllAsync(false));
            await Ui(() => Get<INavigationService>().PopToRootAsync());
            await Get<IConsentService>().ResetAllConsentStatus();
            await app.WaitForPageAsync<HomePage>();
        }
    }

    private static Core.Navigation.NavigationParameters FeatureParameters(string featureKey = Telecare)
    {
        var parameters = new Core.Navigation.NavigationParameters();
        parameters.Add(Constant.StringConstants.FeatureKey, featureKey);
        return parameters;
    }

    [Fact]
    public Task Consent_switch_shows_the_servers_text_and_switches_data_collection() => FromHomeAsync(async () =>
    {
        var consent = Get<IConsentService>();
        await consent.UpdateConsent(Telecare, ConsentStatus.Consented);

        await Ui(() => Get<IConsentManagementService>().ManageConsentStatus(Telecare, FeatureParameters()));
        var page = await app.WaitForPageAsync<ConsentSwitchPage>();
        var viewModel = (ConsentSwitchViewModel)page.BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(viewModel.IsLegalTextAvailable));
        await Ui(() => page.FindByName<Switch>("consentSwitch").IsToggled = true);
        await StartedApp.WaitAsync(async () => await consent.GetDataCollectionConsentStatus(Telecare) == ConsentStatus.Consented);
        await Ui(() => viewModel.IsToggled = false);

        Assert.StartsWith("Your hearing-care professional", viewModel.LegalText);
        Assert.True(viewModel.IsOperationalConsented);
        await StartedApp.WaitAsync(async () => await consent.GetDataCollectionConsentStatus(Telecare) == ConsentStatus.Revoked);
    });

    [Fact]
    public Task Consent_switch_without_operational_consent_activates_the_feature_first() => FromHomeAsync(async () =>
    {
        await Ui(() => Get<IConsentManagementService>().ManageConsentStatus(Telecare, FeatureParameters()));
        var viewModel = (ConsentSwitchViewModel)(await app.WaitForPageAsync<ConsentSwitchPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(viewModel.Languages != null));

        var activation = Ui(() => viewModel.ActivateFeatureCommand.ExecuteAsync(null));
        var operational = (OperationalConsentSetupViewModel)(await app.WaitForPageAsync<ConsentPage>()).BindingContext;
        await Ui(() => operational.ConsentedCommand.ExecuteAsync(null));
        await activation;

        Assert.True(viewModel.IsOperationalConsented);
        await app.WaitForPageAsync<ConsentSwitchPage>();
    });

    [Fact]
    public Task Operational_consent_page_shows_the_feature_text_and_reports_the_answer() => FromHomeAsync(async () =>
    {
        var localization = Get<ILocalizationService>();

        var request = Get<IConsentService>().RequestConsentFromUser(Telecare);
        var viewModel = (OperationalConsentSetupViewModel)(await app.WaitForPageAsync<ConsentPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(viewModel.IsLegalTextAvailable));
        var text = viewModel.LegalText;
        await Ui(() => viewModel.ConsentedCommand.ExecuteAsync(null));

        Assert.Equal((localization.GetLocalizedString("Telecare_OperationConsent_Title"), localization.GetLocalizedString("Telecare_OperationConsent_Text")), (viewModel.Title, text));
        Assert.Equal(ConsentStatus.Consented, await request);
        await app.WaitForPageAsync<HomePage>();
    });

    [Fact]
    public Task Back_on_the_operational_consent_page_skips_the_consent() => FromHomeAsync(async () =>
    {
        var request = Get<IConsentService>().RequestConsentFromUser(Telecare);
        var page = await app.WaitForPageAsync<ConsentPage>();

        Assert.True(await app.Platform.MainThread.InvokeOnMainThreadAsync(page.SendBackButtonPressed));
        Assert.Equal(ConsentStatus.Skipped, await request);
    });

    [Theory]
    [InlineData(true, typeof(ThankYouPage), ConsentStatus.Consented)]
    [InlineData(false, typeof(NoProblemPage), ConsentStatus.Declined)]
    public Task Data_collection_page_shows_the_server_text_and_ends_with_the_answer(bool accept, Type answerPage, ConsentStatus expected) => FromHomeAsync(async () =>
    {
        var consent = Get<IConsentService>();
        await consent.UpdateConsent(Telecare, ConsentStatus.Consented);

        var request = consent.RequestDataCollectionConsentFromUser(Telecare);
        var viewModel = (DataCollectionConsentPageViewModel)(await app.WaitForPageAsync<DataCollectionConsentPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(viewModel.IsLegalTextAvailable));
        await Ui(() => (accept ? viewModel.ConsentCommand : viewModel.DeclineCommand).ExecuteAsync(null));
        Page shown = null;
        await StartedApp.WaitAsync(async () => (shown = await app.Platform.ShownPageAsync()).GetType() == answerPage);
        await Ui(() => ((DataCollectionViewModel)shown.BindingContext).CloseCommand.ExecuteAsync(shown));

        Assert.Equal("Telecare", viewModel.Title);
        Assert.Equal(expected, await request);
        Assert.Equal(expected, await consent.GetDataCollectionConsentStatus(Telecare));
        await app.WaitForPageAsync<HomePage>();
    });

    [Fact]
    public Task Links_in_a_legal_text_open_in_the_web_view_popup() => FromHomeAsync(async () =>
    {
        var consent = Get<IConsentService>();
        await consent.UpdateConsent(Telecare, ConsentStatus.Consented);
        _ = consent.RequestDataCollectionConsentFromUser(Telecare);
        var page = await app.WaitForPageAsync<DataCollectionConsentPage>();
        var webView = await app.Platform.MainThread.InvokeOnMainThreadAsync(() => page.GetVisualTreeDescendants().OfType<CustomWebView>().Single());

        var local = await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Navigate(webView, "about:blank"));
        var link = await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Navigate(webView, "https://example.org/terms"));
        await StartedApp.WaitAsync(() => Task.FromResult(MopupService.Instance.PopupStack.Count == 1));
        var popup = (WebViewPopUpPageViewModel)MopupService.Instance.PopupStack.Single().BindingContext;
        await Ui(() => popup.CancelCommand.ExecuteAsync(null));

        Assert.Equal((false, true), (local.Cancel, link.Cancel));
        Assert.Equal("https://example.org/terms", popup.Url);
        Assert.Empty(MopupService.Instance.PopupStack);
    });

    [Fact]
    public Task Welcome_page_asks_for_the_fitting_country_before_the_launch_goes_on() => FromHomeAsync(async () =>
    {
        var countries = Get<IFittingCountryService>();
        var chosen = await countries.GetFittingCountry();
        var launched = 0;
        await countries.ClearFittingCountry();
        try
        {
            await Ui(() => Startup.RequestFittingCountry(() => Task.FromResult(++launched)));
            var page = await app.WaitForPageAsync<WelcomePage>();
            var viewModel = (GeneralConsentViewModel)page.BindingContext;
            await StartedApp.WaitAsync(() => Task.FromResult(viewModel.Countries != null));
            var canContinueWithoutCountry = viewModel.OperationalContinueCommand.CanExecute(null);
            await Ui(() => page.GetVisualTreeDescendants().OfType<CountryPickerView>().Single().SelectedCountry = viewModel.Countries.First(country => country.Alpha2Code == chosen.Alpha2Code));
            await Ui(() => viewModel.OperationalContinueCommand.ExecuteAsync(null));
            await Ui(() => Startup.RequestFittingCountry(() => Task.FromResult(++launched)));

            Assert.False(canContinueWithoutCountry);
            Assert.Equal(chosen.Alpha2Code, (await countries.GetFittingCountry()).Alpha2Code);
            await StartedApp.WaitAsync(() => Task.FromResult(launched == 2));
        }
        finally
        {
            await countries.SaveFittingCountry(chosen);
        }
    });

    [Fact]
    public Task Data_collection_notification_pops_up_and_declining_closes_it() => FromHomeAsync(async () =>
    {
        var consent = Get<IConsentService>();

        await Ui(() => consent.ShowDataCollectionConsentNotification(Telecare));
        var popup = Assert.IsType<DataCollectionConsentPopUpPage>(MopupService.Instance.PopupStack.Single());
        var viewModel = (DataCollectionConsentPopUpViewModel)popup.BindingContext;
        await Ui(() => viewModel.DeniededCommand.ExecuteAsync(null));

        Assert.Equal(Get<ILocalizationService>().GetLocalizedString("DataCollection_Notification_Text"), viewModel.NotificationText);
        Assert.Empty(MopupService.Instance.PopupStack);
        Assert.Equal(ConsentStatus.Declined, await consent.GetDataCollectionConsentStatus(Telecare));
    });

    [Fact]
    public Task Dialog_runs_the_callers_confirm_action() => FromHomeAsync(async () =>
    {
        var confirmed = false;

        await Ui(() => Get<IPopupNavigationService>().ShowPopupAsync(ViewPaths.DialogAndPopUp,
            new DialogAndPopUpPageViewModel { Title = "Delete?", ConfirmText = "Yes", ConfirmCommand = new Microsoft.Maui.Controls.Command(() => confirmed = true) }));
        var confirm = MopupService.Instance.PopupStack.Single().GetVisualTreeDescendants().OfType<Button>().Single(button => button.AutomationId == "TA-PopupButton2");
        await Ui(() => confirm.Command.Execute(null));

        Assert.Equal("Yes", confirm.Text);
        Assert.True(confirmed);
    });

    [Fact]
    public Task Toast_shows_the_message_and_closes_itself_after_its_time() => FromHomeAsync(async () =>
    {
        await Ui(() => Get<IToastMessageService>().ShowToastMessage("Saved", System.Drawing.Color.Black, System.Drawing.Color.White, 300));
        var toast = Assert.IsType<ToastMessage>(MopupService.Instance.PopupStack.Single());

        Assert.Equal("Saved", ((ToastMessageViewModel)toast.BindingContext).MessageText);
        await StartedApp.WaitAsync(() => Task.FromResult(MopupService.Instance.PopupStack.Count == 0));
    });

    [Fact]
    public Task Welcome_pages_terms_link_opens_the_terms_and_back_returns_to_the_welcome_page() => FromHomeAsync(async () =>
    {
        await Ui(() => Get<INavigationService>().NavigateAsync(ViewPaths.WelcomePage));
        var welcome = (GeneralConsentViewModel)(await app.WaitForPageAsync<WelcomePage>()).BindingContext;

        await Ui(() => welcome.TermsAndConditionsCommand.ExecuteAsync(null));
        var terms = (TermsAndConditionsViewModel)(await app.WaitForPageAsync<TermsAndConditionsPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(terms.LegalText != null));
        await Ui(() => Get<INavigationService>().GoBackAsync());

        Assert.Equal(Get<ILocalizationService>().GetLocalizedStringByExplicitCultureInfo(terms.SelectedLanguage, "TermsAndConditionsLegalTitle"), terms.Title);
        await app.WaitForPageAsync<WelcomePage>();
    });

    [Fact]
    public Task Privacy_notice_opens_with_its_title() => FromHomeAsync(async () =>
    {
        await Ui(() => Get<IConsentManagementService>().ShowPrivacyNotice());
        var notice = (PrivacyNoticeViewModel)(await app.WaitForPageAsync<PrivacyNoticePage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(notice.Title != null));

        Assert.Equal(Get<ILocalizationService>().GetLocalizedStringByExplicitCultureInfo(notice.SelectedLanguage, "PrivacyNoticeLegalTextTitle"), notice.Title);
        Assert.Contains(notice.SelectedLanguage, notice.Languages);
    });

    [Fact]
    public Task Language_tap_on_the_consent_switch_page_opens_the_search_whose_pick_shows_the_text_in_that_language() => FromHomeAsync(async () =>
    {
        await Ui(() => Get<IConsentManagementService>().ManageConsentStatus("General", FeatureParameters("General")));
        var page = await app.WaitForPageAsync<ConsentSwitchPage>();
        var viewModel = (ConsentSwitchViewModel)page.BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(viewModel.IsLegalTextAvailable));
        var languageRow = page.FindByName<LanguageSelectionView>("LanguageContentView");

        var search = await TapForLanguageSearchAsync(languageRow);
        var current = viewModel.SelectedLanguage.NativeName;
        var offered = search.FilteredLanguages.Select(language => language.NativeName).ToList();
        await Ui(() => MopupService.Instance.PopupStack.Single().GetVisualTreeDescendants().OfType<SearchBar>().Single().Text = "deut");
        var found = search.FilteredLanguages.Select(language => language.NativeName).ToList();
        await Ui(() => MopupService.Instance.PopupStack.Single().GetVisualTreeDescendants().OfType<CollectionView>().Single().SelectedItem = search.FilteredLanguages.Single());

        Assert.Equal(current, search.NativeLangauge);
        Assert.DoesNotContain(current, offered);
        Assert.Contains("Deutsch", offered);
        Assert.Equal(["Deutsch"], found);
        await StartedApp.WaitAsync(() => Task.FromResult(MopupService.Instance.PopupStack.Count == 0 && viewModel.LegalText?.StartsWith("Die App darf") == true));
        Assert.Equal("de", viewModel.SelectedCulture.TwoLetterISOLanguageName);
        Assert.Equal("Deutsch", (await TapForLanguageSearchAsync(languageRow)).NativeLangauge);
    });

    /// <summary>
    /// Taps the language row as a finger does and returns the search popup that it opens.
    /// </summary>
    private async Task<LanguageSearchViewModel> TapForLanguageSearchAsync(LanguageSelectionView languageRow)
    {
        await Ui(() => typeof(TapGestureRecognizer).GetMethod("SendTapped", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(languageRow.GestureRecognizers.OfType<TapGestureRecognizer>().Single(), [languageRow, null]));
        await StartedApp.WaitAsync(() => Task.FromResult(MopupService.Instance.PopupStack.Count == 1));
        return (LanguageSearchViewModel)MopupService.Instance.PopupStack.Single().BindingContext;
    }

    private static WebNavigatingEventArgs Navigate(WebView webView, string url)
    {
        var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, url);
        ((IWebViewController)webView).SendNavigating(args);
        return args;
    }
}
