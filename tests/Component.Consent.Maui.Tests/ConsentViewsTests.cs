using System.Globalization;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Services;
using Component.Consent.Maui.Views;
using Component.Consent.Maui.Views.Components;
using Component.Consent.Maui.Views.General.DataCollection;
using Component.Consent.Maui.Views.General.Operational;
using Component.Consent.Maui.Views.Telecare;
using Component.Consent.Models;
using Component.Consent.ViewModels;
using Component.Consent.ViewModels.DataCollection;
using Component.Consent.ViewModels.Operational;
using Component.Consent.ViewModels.PrivacyManagement;
using Component.Consent.ViewModels.PrivacyManagement.FeaturePrivacySettings;
using Component.Contracts;
using Mopups.Services;
using static Component.Consent.Maui.Tests.ConsentViewsApp;

namespace Component.Consent.Maui.Tests;

public class ConsentViewsTests
{
    public ConsentViewsTests()
    {
        CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo("en");
    }

    [Fact]
    public async Task Settings_lead_from_the_feature_list_to_its_consent_switch()
    {
        var app = await Start();

        await app.Get<IConsentManagementService>().ManageConsents();
        var settings = (ConsentManagementSettingsPageViewModel)app.Top.BindingContext;
        app.Top.GetVisualTreeDescendants().OfType<ListView>().Single().NotifyRowTapped(0, null);
        await Until(() => app.Top is FeaturePrivacySettingsPage);
        var privacy = (FeaturePrivacySettingsViewModel)app.Top.BindingContext;
        await privacy.ItemTappedCommand.ExecuteAsync(privacy.FeaturePrivacySettingsItems.Single());

        Assert.Equal("Telecare_Title|en", settings.ConsentSettingsItems.Single().Title);
        Assert.Equal(("Telecare", "NotRequested|en"), (privacy.FeatureKey, privacy.FeaturePrivacySettingsItems[0].Content));
        Assert.IsType<ConsentSwitchPage>(app.Top);
    }

    [Fact]
    public async Task Consent_switch_shows_the_text_in_the_chosen_language_and_switches_data_collection()
    {
        var app = await Start();
        var consent = app.Get<IConsentService>();
        await consent.UpdateConsent("Telecare", ConsentStatus.Consented);

        await app.Get<IConsentManagementService>().ManageConsentStatus("Telecare", FeatureParameters());
        var page = (ConsentSwitchPage)app.Top;
        var viewModel = (ConsentSwitchViewModel)page.BindingContext;
        await Until(() => viewModel.IsLegalTextAvailable);
        var english = viewModel.LegalText;
        page.FindByName<LanguageSelectionView>("LanguageContentView").SelectedCulture = new CultureInfo("de");
        await Until(() => viewModel.LegalText == "Teilen DE");
        page.FindByName<Switch>("consentSwitch").IsToggled = true;
        await Until(() => consent.GetDataCollectionConsentStatus("Telecare").Result == ConsentStatus.Consented);
        viewModel.IsToggled = false;

        Assert.StartsWith("Share", english);
        Assert.True(viewModel.IsOperationalConsented && viewModel.IsGeneralDataCollectionConsented);
        await Until(() => consent.GetDataCollectionConsentStatus("Telecare").Result == ConsentStatus.Revoked);
    }

    [Fact]
    public async Task Consent_switch_without_operational_consent_activates_the_feature_first()
    {
        var app = await Start();
        await app.Get<IConsentManagementService>().ManageConsentStatus("Telecare", FeatureParameters());
        var viewModel = (ConsentSwitchViewModel)app.Top.BindingContext;
        await Until(() => viewModel.Languages != null);

        var activation = viewModel.ActivateFeatureCommand.ExecuteAsync(null);
        await Until(() => app.Top is ConsentPage);
        await ((OperationalConsentSetupViewModel)app.Top.BindingContext).ConsentedCommand.ExecuteAsync(null);
        await activation;

        Assert.True(viewModel.IsOperationalConsented);
        Assert.IsType<ConsentSwitchPage>(app.Top);
    }

    [Fact]
    public async Task Operational_consent_page_shows_the_feature_text_and_reports_the_answer()
    {
        var app = await Start();
        var consent = app.Get<IConsentService>();

        var request = consent.RequestConsentFromUser("Telecare");
        await Until(() => app.Top is ConsentPage);
        var viewModel = (OperationalConsentSetupViewModel)app.Top.BindingContext;
        await Until(() => viewModel.IsLegalTextAvailable);
        var text = viewModel.LegalText;
        await viewModel.ConsentedCommand.ExecuteAsync(null);

        Assert.Equal(("Telecare_OperationConsent_Title|en", "Telecare_OperationConsent_Text|en for {0}"), (viewModel.Title, text));
        Assert.Equal(ConsentStatus.Consented, await request);
        Assert.Single(app.Stack);
    }

    [Fact]
    public async Task Back_on_the_operational_consent_page_skips_the_consent()
    {
        var app = await Start();

        var request = app.Get<IConsentService>().RequestConsentFromUser("Telecare");
        await Until(() => app.Top is ConsentPage);

        Assert.True(app.Top.SendBackButtonPressed());
        Assert.Equal(ConsentStatus.Skipped, await request);
    }

    [Theory]
    [InlineData(true, typeof(ThankYouPage), ConsentStatus.Consented)]
    [InlineData(false, typeof(NoProblemPage), ConsentStatus.Declined)]
    public async Task Data_collection_page_shows_the_server_text_and_ends_with_the_answer(bool accept, Type answerPage, ConsentStatus expected)
    {
        var app = await Start();
        var consent = app.Get<IConsentService>();
        await consent.UpdateConsent("Telecare", ConsentStatus.Consented);

        var request = consent.RequestDataCollectionConsentFromUser("Telecare");
        await Until(() => app.Top is DataCollectionConsentPage);
        var viewModel = (DataCollectionConsentPageViewModel)app.Top.BindingContext;
        await Until(() => viewModel.IsLegalTextAvailable);
        await (accept ? viewModel.ConsentCommand : viewModel.DeclineCommand).ExecuteAsync(null);
        var shown = app.Top;
        await ((DataCollectionViewModel)shown.BindingContext).CloseCommand.ExecuteAsync(shown);

        Assert.Equal("Data EN", viewModel.Title);
        Assert.IsType(answerPage, shown);
        Assert.Equal(expected, await request);
        Assert.Equal(expected, await consent.GetDataCollectionConsentStatus("Telecare"));
        Assert.Single(app.Stack);
    }

    [Fact]
    public async Task Links_in_a_legal_text_open_in_the_web_view_popup()
    {
        var app = await Start();
        await app.Get<IConsentService>().UpdateConsent("Telecare", ConsentStatus.Consented);
        _ = app.Get<IConsentService>().RequestDataCollectionConsentFromUser("Telecare");
        await Until(() => app.Top is DataCollectionConsentPage);
        var webView = app.Top.GetVisualTreeDescendants().OfType<CustomWebView>().Single();
        await Until(() => ((HtmlWebViewSource)webView.Source).Html.Contains("example.org"));

        var local = Navigate(webView, "about:blank");
        var link = Navigate(webView, "https://example.org/terms");
        var popup = (WebViewPopUpPage)MopupService.Instance.PopupStack.Single();
        await ((WebViewPopUpPageViewModel)popup.BindingContext).CancelCommand.ExecuteAsync(null);

        Assert.Equal((false, true), (local.Cancel, link.Cancel));
        Assert.Equal("https://example.org/terms", ((WebViewPopUpPageViewModel)popup.BindingContext).Url);
        Assert.Empty(MopupService.Instance.PopupStack);
    }

    [Fact]
    public async Task Welcome_page_asks_for_the_fitting_country_before_the_launch_goes_on()
    {
        var app = await Start(withFittingCountry: false);
        var launched = 0;

        Startup.RequestFittingCountry(() => Task.FromResult(++launched));
        await Until(() => app.Top is WelcomePage);
        var viewModel = (GeneralConsentViewModel)app.Top.BindingContext;
        await Until(() => viewModel.Countries != null);
        var canContinueWithoutCountry = viewModel.OperationalContinueCommand.CanExecute(null);
        app.Top.GetVisualTreeDescendants().OfType<CountryPickerView>().Single().SelectedCountry = viewModel.Countries.First(country => country.Alpha2Code == "DE");
        await viewModel.OperationalContinueCommand.ExecuteAsync(null);
        Startup.RequestFittingCountry(() => Task.FromResult(++launched));

        Assert.False(canContinueWithoutCountry);
        Assert.Equal("DE", (await app.Get<IFittingCountryService>().GetFittingCountry()).Alpha2Code);
        await Until(() => launched == 2);
        Assert.Equal(2, app.Stack.Count);
    }

    [Fact]
    public async Task Data_collection_notification_pops_up_and_declining_closes_it()
    {
        var app = await Start();
        var consent = app.Get<IConsentService>();

        await consent.ShowDataCollectionConsentNotification("Telecare");
        var popup = Assert.IsType<DataCollectionConsentPopUpPage>(MopupService.Instance.PopupStack.Single());
        var viewModel = (DataCollectionConsentPopUpViewModel)popup.BindingContext;
        await viewModel.DeniededCommand.ExecuteAsync(null);

        Assert.Equal("DataCollection_Notification_Text|en for {0}", viewModel.NotificationText);
        Assert.Empty(MopupService.Instance.PopupStack);
        Assert.Equal(ConsentStatus.Declined, await consent.GetDataCollectionConsentStatus("Telecare"));
    }

    [Fact]
    public async Task Toast_closes_itself_after_its_duration()
    {
        var app = await Start();
        var popups = app.Get<IPopupNavigationService>();

        await popups.ShowPopupAsync(ViewPaths.ToastMessage, new ToastMessageViewModel(popups, "Saved", System.Drawing.Color.Green, System.Drawing.Color.White, 20));
        var toast = MopupService.Instance.PopupStack.Single();
        toast.Parent = (Element)((IApplication)Application.Current).CreateWindow(null);
        toast.SendAppearing();

        Assert.Equal(Colors.Green.ToArgbHex(), toast.GetVisualTreeDescendants().OfType<Frame>().Single().BackgroundColor.ToArgbHex());
        await Until(() => MopupService.Instance.PopupStack.Count == 0);
    }

    [Fact]
    public async Task Dialog_runs_the_callers_confirm_action()
    {
        var app = await Start();
        var confirmed = false;

        await app.Get<IPopupNavigationService>().ShowPopupAsync(ViewPaths.DialogAndPopUp,
            new DialogAndPopUpPageViewModel { Title = "Delete?", ConfirmText = "Yes", ConfirmCommand = new Microsoft.Maui.Controls.Command(() => confirmed = true) });
        var confirm = MopupService.Instance.PopupStack.Single().GetVisualTreeDescendants().OfType<Button>().Single(button => button.AutomationId == "TA-PopupButton2");
        confirm.Command.Execute(null);

        Assert.Equal("Yes", confirm.Text);
        Assert.True(confirmed);
    }

    private static Core.Navigation.NavigationParameters FeatureParameters()
    {
        var parameters = new Core.Navigation.NavigationParameters();
        parameters.Add(Constant.StringConstants.FeatureKey, "Telecare");
        return parameters;
    }

    private static WebNavigatingEventArgs Navigate(WebView webView, string url)
    {
        var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, url);
        ((IWebViewController)webView).SendNavigating(args);
        return args;
    }
}
