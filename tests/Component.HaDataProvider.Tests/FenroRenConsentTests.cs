using Android.Provider;
using Component.Consent.ViewModels;
using Component.Contracts;
using Component.Core.Navigation;
using Component.HaDataProvider.Maui.Views;
using Component.HaDataProvider.Models;
using Component.HaDataProvider.Utils;
using Component.HaDataProvider.ViewModels;
using Component.HearingAidConnection.Abstractions;
using DRALADEX.Maui.Tests;
using Maui.Essentials.Host;
using Microsoft.Maui.Networking;
using Mopups.Services;
using RENBEVIA.Foundation.Bluetooth;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HaDataProvider.Tests;

/// <summary>
/// The partner consent page, opened by its route in the started app with the fake hearing aids
/// connected, against the partner stand-in.
/// </summary>
[Collection(nameof(StartedApp))]
public class FenroRenConsentTests(StartedApp app)
{
    private static T Get<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private Task Ui(Func<Task> work) => app.Platform.MainThread.InvokeOnMainThreadAsync(work);

    private Task Ui(Action work) => app.Platform.MainThread.InvokeOnMainThreadAsync(work);

    private static string Text(string key) => Get<ILocalizationService>().GetLocalizedString(key);

    /// <summary>
    /// Opens the consent page by its route with the stored consent, synced, and the stand-in's
    /// partner credentials (or the password given) in the secure settings; runs the test and gives
    /// the app its consent settings back, with the page left and its popups closed.
    /// </summary>
    private async Task OnThePageAsync(bool storedConsent, Func<FenroRenConsentPage, FenroRenConsentPageViewModel, Task> test, string password = null, Action beforeOpening = null)
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var partner = await BackendAdmin.WaitForStoredAsync(store => store["HaDataProvider"]);
        var secureConfiguration = Get<ISecureConfigurationService>();
        await secureConfiguration.SetConfiguration(ConfigurationConstant.RtAppBasicAuthUsername, (string)partner["Username"]);
        await secureConfiguration.SetConfiguration(ConfigurationConstant.RtAppBasicAuthPassword, password ?? (string)partner["Password"]);
        var configuration = Get<IConfigurationService>();
        var granted = await configuration.GetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen);
        var synced = await configuration.GetConfiguration(ConfigurationKeys.ConsentSyncedWithFenroRen);
        await configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, storedConsent);
        await configuration.SetConfiguration(ConfigurationKeys.ConsentSyncedWithFenroRen, true);
        beforeOpening?.Invoke();
        try
        {
            await Ui(() => Get<INavigationService>().NavigateAsync(NavigationConstants.FenroRenWearingTimeConsentPage));
            var page = await app.WaitForPageAsync<FenroRenConsentPage>();
            await test(page, (FenroRenConsentPageViewModel)page.BindingContext);
        }
        finally
        {
            await Ui(() => MopupService.Instance.PopAllAsync(false));
            await Ui(() => Get<INavigationService>().PopToRootAsync());
            await secureConfiguration.SetConfiguration(ConfigurationConstant.RtAppBasicAuthPassword, (string)partner["Password"]);
            await configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, granted);
            await configuration.SetConfiguration(ConfigurationKeys.ConsentSyncedWithFenroRen, synced);
        }
    }

    private static (string Left, string Right) SerialNumbers()
    {
        var discovery = Get<IBleHearingSystemProvider>().BleHearingSystem.DiscoveryInformation();
        return (discovery.GetSerialNumber(Side.Left), discovery.GetSerialNumber(Side.Right));
    }

    private static bool ToastShown(string message) =>
        MopupService.Instance.PopupStack.Any(popup => popup.BindingContext is ToastMessageViewModel toast && toast.MessageText == message);

    [Fact]
    public async Task Offline_page_shows_the_internet_banner_before_the_bluetooth_banner_and_syncs_once_both_are_back()
    {
        var connectivity = (HostConnectivity)Get<IConnectivity>();
        var (left, right) = SerialNumbers();
        try
        {
            await OnThePageAsync(true, async (_, page) =>
            {
                Assert.True(page.IsMessageSectionVisible);
                Assert.Equal((ErrorDefinition.InternetOff, Text(MessageKeys.InternetOff)), (page.ErrorDefinition, page.MessageText));
                await Ui(() => page.GoToSettingCommand.ExecuteAsync(null));
                Assert.Equal(Settings.ActionWirelessSettings, app.Platform.Activity.StartedActivities[^1].Action);

                connectivity.NetworkAccess = NetworkAccess.Internet;
                await StartedApp.WaitAsync(() => Task.FromResult(page.ErrorDefinition == ErrorDefinition.BluetoothOff));
                Assert.Equal(Text(MessageKeys.BluetoothOff), page.MessageText);

                Adapter.IsOn = true;
                await Ui(() => page.RefreshPageCommand.ExecuteAsync(null));
                await BackendAdmin.WaitForStoredAsync(store => store["PartnerConsents"]?[$"{left}|{right}"] is { } consent && (bool)consent["IsConsentGranted"] ? consent : null);
                await StartedApp.WaitAsync(() => Task.FromResult(!page.IsMessageSectionVisible));
            }, beforeOpening: () =>
            {
                connectivity.NetworkAccess = NetworkAccess.None;
                Adapter.IsOn = false;
                Get<IConfigurationService>().SetConfiguration(ConfigurationKeys.ConsentSyncedWithFenroRen, false).GetAwaiter().GetResult();
            });
        }
        finally
        {
            connectivity.NetworkAccess = NetworkAccess.Internet;
            Adapter.IsOn = true;
        }
    }

    [Fact]
    public Task Failed_push_shows_the_sync_banner_and_returns_the_toggle_to_the_stored_consent() => OnThePageAsync(false, async (_, page) =>
    {
        await Ui(() => Task.FromResult(page.IsConsentGranted = true));

        await StartedApp.WaitAsync(() => Task.FromResult(page.ErrorDefinition == ErrorDefinition.ConsentSyncFailed));
        Assert.Equal(Text(MessageKeys.ConsentSyncFailed), page.MessageText);
        Assert.False(page.IsConsentGranted);
        Assert.Equal(Text(MessageKeys.ShareWearingTimeInfoOff), page.InfoMessage);
        Assert.False(await page.GetIsConsentSynced());
        Assert.False(ToastShown(Text(MessageKeys.ShareWearingTimeThankYouMessage)));
    }, password: "wrong");

    [Fact]
    public Task Switching_off_asks_first_and_only_a_confirmed_withdrawal_reaches_the_partner() => OnThePageAsync(true, async (view, page) =>
    {
        var (left, right) = SerialNumbers();
        ISwitch consentSwitch = view.GetVisualTreeDescendants().OfType<Switch>().Single();

        await Ui(() => consentSwitch.IsOn = false);
        await TapInConfirmationAsync("TA-FenroRenConfirmation-Confirm");
        await BackendAdmin.WaitForStoredAsync(store => store["PartnerConsents"]?[$"{left}|{right}"] is { } consent && !(bool)consent["IsConsentGranted"] ? consent : null);
        await StartedApp.WaitAsync(() => Task.FromResult(ToastShown(Text(MessageKeys.ShareWearingTimeOffMessage))));
        Assert.False(await page.GetAssumedRemoteConsent());

        await Ui(() => consentSwitch.IsOn = true);
        await BackendAdmin.WaitForStoredAsync(store => store["PartnerConsents"]?[$"{left}|{right}"] is { } consent && (bool)consent["IsConsentGranted"] ? consent : null);
        await StartedApp.WaitAsync(() => Task.FromResult(ToastShown(Text(MessageKeys.ShareWearingTimeThankYouMessage))));
        await Ui(() => consentSwitch.IsOn = false);
        await TapInConfirmationAsync("TA-FenroRenConfirmation-Cancel");

        await StartedApp.WaitAsync(() => Task.FromResult(consentSwitch.IsOn && !MopupService.Instance.PopupStack.Any(popup => popup.Content is FenroRenConfirmationPopup)));
        Assert.True(await page.GetAssumedRemoteConsent());
        await Task.Delay(500);
        Assert.True((bool)(await BackendAdmin.WaitForStoredAsync(store => store["PartnerConsents"]?[$"{left}|{right}"]))["IsConsentGranted"]);
    });

    [Fact]
    public async Task A_connectivity_change_while_the_withdrawal_is_asked_sends_nothing_and_cancel_keeps_the_consent_on()
    {
        var connectivity = (HostConnectivity)Get<IConnectivity>();
        try
        {
            await OnThePageAsync(true, async (view, page) =>
            {
                await page.SetAssumedRemoteConsent(true);
                ISwitch consentSwitch = view.GetVisualTreeDescendants().OfType<Switch>().Single();
                await Ui(() => consentSwitch.IsOn = false);
                await StartedApp.WaitAsync(() => Task.FromResult(MopupService.Instance.PopupStack.Any(popup => popup.Content is FenroRenConfirmationPopup)));
                connectivity.NetworkAccess = NetworkAccess.None;
                await StartedApp.WaitAsync(() => Task.FromResult(page.IsMessageSectionVisible));
                connectivity.NetworkAccess = NetworkAccess.Internet;
                await StartedApp.WaitAsync(() => Task.FromResult(!page.IsMessageSectionVisible));
                await Task.Delay(500);
                await TapInConfirmationAsync("TA-FenroRenConfirmation-Cancel");

                await StartedApp.WaitAsync(() => Task.FromResult(consentSwitch.IsOn && !MopupService.Instance.PopupStack.Any(popup => popup.Content is FenroRenConfirmationPopup)));
                Assert.True(await page.GetAssumedRemoteConsent());
                Assert.Equal(Text(MessageKeys.ShareWearingTimeInfoOn), page.InfoMessage);
            });
        }
        finally
        {
            connectivity.NetworkAccess = NetworkAccess.Internet;
        }
    }

    /// <summary>
    /// Waits for the confirmation popup, which shows the switched-off info, and taps its button.
    /// </summary>
    private async Task TapInConfirmationAsync(string automationId)
    {
        await StartedApp.WaitAsync(() => Task.FromResult(MopupService.Instance.PopupStack.Any(popup => popup.Content is FenroRenConfirmationPopup)));
        var popup = MopupService.Instance.PopupStack.Single(popup => popup.Content is FenroRenConfirmationPopup);
        var button = popup.GetVisualTreeDescendants().OfType<Button>().Single(button => button.AutomationId == automationId);

        Assert.Equal(Text(MessageKeys.ShareWearingTimeInfoOff), popup.GetVisualTreeDescendants().OfType<Label>().Single().Text);
        await Ui(() => button.Command.Execute(null));
    }
}
