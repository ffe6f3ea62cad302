using Android.Provider;
using Component.Consent.ViewModels;
using Component.Contracts;
using Component.Core.Navigation;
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
/// The partner consent page's view model in the started app with the fake hearing aids connected,
/// against the partner stand-in.
/// </summary>
[Collection(nameof(StartedApp))]
public class FenroRenConsentTests(StartedApp app)
{
    private static T Get<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private Task Ui(Func<Task> work) => app.Platform.MainThread.InvokeOnMainThreadAsync(work);

    private static string Text(string key) => Get<ILocalizationService>().GetLocalizedString(key);

    /// <summary>
    /// Opens the consent page's view model with the stored consent, synced, and the stand-in's
    /// partner credentials (or the password given) in the secure settings; runs the test and gives
    /// the app its consent settings back, with the page left and its toasts closed.
    /// </summary>
    private async Task OnThePageAsync(bool storedConsent, Func<FenroRenConsentPageViewModel, Task> test, string password = null, Action beforeOpening = null)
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
        var page = Get<FenroRenConsentPageViewModel>();
        beforeOpening?.Invoke();
        try
        {
            await Ui(() => page.OnNavigatedTo(new NavigationParameters()));
            await test(page);
        }
        finally
        {
            await Ui(() => page.OnNavigatedFrom(new NavigationParameters()));
            await Ui(() => MopupService.Instance.PopAllAsync(false));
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
            await OnThePageAsync(true, async page =>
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
    public Task Failed_push_shows_the_sync_banner_and_returns_the_toggle_to_the_stored_consent() => OnThePageAsync(false, async page =>
    {
        await Ui(() => Task.FromResult(page.IsConsentGranted = true));

        await StartedApp.WaitAsync(() => Task.FromResult(page.ErrorDefinition == ErrorDefinition.ConsentSyncFailed));
        Assert.Equal(Text(MessageKeys.ConsentSyncFailed), page.MessageText);
        Assert.False(page.IsConsentGranted);
        Assert.False(await page.GetIsConsentSynced());
        Assert.False(ToastShown(Text(MessageKeys.ShareWearingTimeThankYouMessage)));
    }, password: "wrong");
}
