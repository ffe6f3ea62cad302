using Android.Provider;
using Component.Consent.ViewModels;
using Component.Contracts;
using Component.Core.Navigation;
using Component.HaDataProvider;
using Component.HaDataProvider.Maui.Views;
using Component.HaDataProvider.Models;
using Component.HaDataProvider.Services;
using Component.HaDataProvider.Utils;
using Component.HaDataProvider.ViewModels;
using Component.HearingAidConnection.Abstractions;
using Maui.Essentials.Host;
using Microsoft.Maui.ApplicationModel;
using Mopups.Services;
using RENBEVIA.Foundation.Bluetooth;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The HA data provider in the started app: the partner consent, granted on its page (opened by its
/// route) as the user switches it on, is pushed for the connected fake hearing aids to the stand-in with the
/// partner credentials of the app's secure settings and thanked for with a toast, and the stand-in then
/// takes their wearing time; with Bluetooth off the page shows why it cannot share and leads to the settings;
/// the page opens the partner's app, or its store page when it is not installed.
/// </summary>
[Collection(nameof(StartedApp))]
public class HaDataProviderTests(StartedApp app)
{
    [Fact]
    public async Task GrantingThePartnerConsent_PushesItForTheConnectedHearingAids_AndTheirWearingTimeIsThenTaken()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var hearingSystem = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
        var (left, right) = (hearingSystem.DiscoveryInformation().GetSerialNumber(Side.Left), hearingSystem.DiscoveryInformation().GetSerialNumber(Side.Right));
        var partner = await BackendAdmin.WaitForStoredAsync(store => store["HaDataProvider"]);
        var secureConfiguration = BasicLocator.CurrentBasic.Resolve<ISecureConfigurationService>();
        await secureConfiguration.SetConfiguration(ConfigurationConstant.RtAppBasicAuthUsername, (string)partner["Username"]);
        await secureConfiguration.SetConfiguration(ConfigurationConstant.RtAppBasicAuthPassword, (string)partner["Password"]);
        var configuration = BasicLocator.CurrentBasic.Resolve<IConfigurationService>();
        var granted = await configuration.GetConfiguration<bool>(ConfigurationKeys.ConsentGrantedForFenroRen);
        var synced = await configuration.GetConfiguration<bool>(ConfigurationKeys.ConsentSyncedWithFenroRen);
        var thankYou = BasicLocator.CurrentBasic.Resolve<ILocalizationService>().GetLocalizedString(MessageKeys.ShareWearingTimeThankYouMessage);
        var consentPage = await OpenConsentPageAsync();
        try
        {
            await StartedApp.WaitAsync(consentPage.GetIsConsentSynced);
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => consentPage.IsConsentGranted = true);

            await BackendAdmin.WaitForStoredAsync(store => store["PartnerConsents"]?[$"{left}|{right}"] is { } partnerConsent && (bool)partnerConsent["IsConsentGranted"] ? partnerConsent : null);
            await StartedApp.WaitAsync(() => Task.FromResult(MopupService.Instance.PopupStack.Any(popup => popup.BindingContext is ToastMessageViewModel toast && toast.MessageText == thankYou)));
            Assert.True(await consentPage.GetAssumedRemoteConsent());

            var wearingTime = BasicLocator.CurrentBasic.Resolve<IWearingTimeDataExchangeService>();
            var pushed = new TaskCompletionSource<bool>();
            wearingTime.WearingTimePushResult += (_, result) => pushed.TrySetResult(result);
            await wearingTime.ShareWearingTimeDataAsync(new Dictionary<string, WearingTimeData>
            {
                ["Left"] = new() { SerialNumber = left, WearingTimeCounter = 731, HearingDeviceModel = "Fake", RecordingTime = "2026-12-14T08:00:00Z", UtcOffset = "+01:00" }
            });
            var stored = await BackendAdmin.WaitForStoredAsync(store => store["WearingTimes"]?.AsArray().LastOrDefault(entry => (string)entry["Left"]?["SerialNumber"] == left));

            Assert.True(await pushed.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.Equal(731, (int)stored["Left"]["WearingTimeCounter"]);
        }
        finally
        {
            await LeaveConsentPageAsync();
            foreach (var toast in MopupService.Instance.PopupStack.Select(popup => popup.BindingContext).OfType<ToastMessageViewModel>())
            {
                await app.Platform.MainThread.InvokeOnMainThreadAsync(() => toast.CloseTappedCommand.ExecuteAsync(toast.GetHashCode()));
            }

            await configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, granted);
            await configuration.SetConfiguration(ConfigurationKeys.ConsentSyncedWithFenroRen, synced);
        }
    }

    [Fact]
    public async Task BluetoothOff_ShowsItsBanner_AndTheBannersActionOpensTheBluetoothSettings()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        Adapter.IsOn = false;
        var consentPage = await OpenConsentPageAsync();
        try
        {
            Assert.True(consentPage.IsMessageSectionVisible);
            Assert.Equal(ErrorDefinition.BluetoothOff, consentPage.ErrorDefinition);

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => consentPage.GoToSettingCommand.ExecuteAsync(null));

            Assert.Equal(Settings.ActionBluetoothSettings, app.Platform.Activity.StartedActivities[^1].Action);
        }
        finally
        {
            Adapter.IsOn = true;
            await LeaveConsentPageAsync();
        }
    }

    [Fact]
    public async Task OpeningThePartnerApp_FollowsItsLinkWhenItIsInstalled_ElseOpensItsStorePage()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var launcher = (HostLauncher)BasicLocator.CurrentBasic.Resolve<ILauncher>();
        var consentPage = await OpenConsentPageAsync();
        var partnerLink = new Uri(HaDataProviderConstants.HearingCoachDeepLink);

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => consentPage.NavigateToFenroRenCommand.ExecuteAsync(null));
        Assert.Equal(new Uri(HaDataProviderConstants.FenroRenAndroidAppUrl), launcher.Opened[^1]);

        launcher.Install(partnerLink.Scheme);
        try
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => consentPage.NavigateToFenroRenCommand.ExecuteAsync(null));
            Assert.Equal(partnerLink, launcher.Opened[^1]);
        }
        finally
        {
            launcher.Uninstall(partnerLink.Scheme);
            await LeaveConsentPageAsync();
        }
    }

    /// <summary>
    /// Opens the partner consent page by its route and gives its view model.
    /// </summary>
    private async Task<FenroRenConsentPageViewModel> OpenConsentPageAsync()
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().NavigateAsync(NavigationConstants.FenroRenWearingTimeConsentPage));
        return (FenroRenConsentPageViewModel)(await app.WaitForPageAsync<FenroRenConsentPage>()).BindingContext;
    }

    private async Task LeaveConsentPageAsync()
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }
}
