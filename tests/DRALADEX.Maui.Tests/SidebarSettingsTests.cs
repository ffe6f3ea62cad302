using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Extensions;
using DRALADEX.Host;
using DRALADEX.Core.Views.CallControl;
using DRALADEX.Core.Views.HandsFree;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Core.ViewModels.Setup;
using DRALADEX.Core.Views.LowBatteryIntervals;
using DRALADEX.Core.Views.PowerOnDelays;
using DRALADEX.Core.Views.Setup;
using DRALADEX.Maui.Views;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Sidebar.Enums;
using DRALADEX.Sidebar.Localization;
using DRALADEX.Sidebar.Models.Utilities;
using DRALADEX.Sidebar.Viewmodels;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using SidebarConfigurationKeys = DRALADEX.Sidebar.Contracts.ConfigurationKeys;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The sidebar's settings of the started app, opened from the hearing-aid settings page, written to
/// the connected fake hearing aids.
/// </summary>
[Collection(nameof(StartedApp))]
public class SidebarSettingsTests(StartedApp app)
{
    private static IHearingSystem HearingSystem => BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;

    [Fact]
    public async Task PowerOnDelayRowTap_WritesTheFakesDelay_AndReturnsToTheSettings()
    {
        var settings = await OpenSettingsAsync();

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => settings.Items.Single(item => item.SettingsCellId == SettingsCellId.PowerOnDelay).MenuItemFunc());
        var delays = (PowerOnDelayViewModel)(await app.WaitForPageAsync<PowerOnDelays>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => delays.SelectedItem = delays.IntervalList.Single(item => item.SettingsCellId == SettingsCellId.PowerOnDelayInterval3));

        await app.WaitForPageAsync<HearingAidSettingsPage>();
        Assert.Equal(Delay.Long, await HearingSystem.Battery().GetPowerOnDelayAsync(Side.Left));
        Assert.Equal(Delay.Long, await HearingSystem.Battery().GetPowerOnDelayAsync(Side.Right));
        await BackHomeAsync();
    }

    [Fact]
    public async Task LowBatteryRowTap_WritesTheFakesBeepInterval()
    {
        var settings = await OpenSettingsAsync();

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => settings.Items.Single(item => item.SettingsCellId == SettingsCellId.LowBatteryInterval).MenuItemFunc());
        var intervals = (LowBatteryIntervalViewModel)(await app.WaitForPageAsync<LowBatteryInterval>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => intervals.SelectedItem = intervals.IntervalList.Single(item => item.SettingsCellId == SettingsCellId.LowBatteryInterval5));

        await app.WaitForPageAsync<HearingAidSettingsPage>();
        Assert.Equal(BeepInterval.FiveMinutes, await HearingSystem.Battery().GetLowBatteryBeepIntervalAsync(HearingSystem.MasterSide));
        await BackHomeAsync();
    }

    [Fact]
    public async Task FlightModeRow_ListedForABluetoothPairingOnly_ItsSwitchOffPutsBothFakeSidesIntoFlightMode_SwitchOnAfterAScanPairingHasNoAcousticLink()
    {
        var foundation = BasicLocator.CurrentBasic.Resolve<IFoundationConfigurationManager>();
        var configuration = BasicLocator.CurrentBasic.Resolve<IConfigurationService>();
        var pairing = foundation.PairingType;
        try
        {
            foundation.PairingType = PairingType.Telecare;
            Assert.DoesNotContain((await OpenSettingsAsync()).Items, item => item.SettingsCellId == SettingsCellId.FlightMode);
            await BackHomeAsync();

            foundation.PairingType = PairingType.Ble;
            var flightMode = (await OpenSettingsAsync()).Items.First();
            Assert.Equal((SettingsCellId.FlightMode, true), (flightMode.SettingsCellId, flightMode.SettingsItemData.SettingsCellSwitch));

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => flightMode.SettingsItemData.SettingsCellSwitch = false);
            await StartedApp.WaitAsync(async () => await FakeFlightModeAsync() == "1,1" && await configuration.GetConfiguration(SidebarConfigurationKeys.CurrentFlightModeState));
            Assert.Equal((ConnectionState.NotConnected, false), (BasicLocator.CurrentBasic.Resolve<IConnectionStateProvider>().ConnectionState, flightMode.SettingsItemData.SettingsCellSwitch));

            // The row ignores switch changes for 1.5 s after its own toggle.
            await Task.Delay(2000);
            var alerts = HostAlerts.Shown.Count;
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => flightMode.SettingsItemData.SettingsCellSwitch = true);
            await StartedApp.WaitAsync(() => Task.FromResult(HostAlerts.Shown.Count > alerts && !flightMode.SettingsItemData.SettingsCellSwitch));
            Assert.Equal("1,1", await FakeFlightModeAsync());
        }
        finally
        {
            foundation.PairingType = pairing;
            var ids = HearingSystem.Sides.ToDictionary(side => side, side => HearingSystem.DiscoveryInformation().GetGuid(side));
            await (await BasicLocator.CurrentBasic.Resolve<RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystemFactory>().LoadAsync(ids, CancellationToken.None)).FlightMode().DisableAsync(CancellationToken.None);
            await configuration.SetConfiguration(SidebarConfigurationKeys.CurrentFlightModeState, false);
        }

        Assert.Equal(("0,0", ConnectionState.Connected), (await FakeFlightModeAsync(), BasicLocator.CurrentBasic.Resolve<IConnectionStateProvider>().ConnectionState));
        await BackHomeAsync();
    }

    [Fact]
    public async Task CallControlRow_OnTheAndroidHost_LeavesTheSettingsShown()
    {
        var settings = await OpenSettingsAsync();

        await TapAsync(settings, SettingsCellId.CallControl);
        await StartedApp.WaitAsync(async () => (await app.Platform.ShownPageAsync()).Navigation.NavigationStack[^1] is HearingAidSettingsPage);
        await BackHomeAsync();
    }

    [Fact]
    public async Task HandsFreeActiveChosen_TurnsOnTheFakesHeadsetMode_WhichThePageReadsBack()
    {
        var handsFree = await OpenHandsFreeAsync();
        Assert.Equal([(HandsFreeState.Active, false), (HandsFreeState.SpeakerOnly, true)], handsFree.HandsFreeModeList.Select(mode => (mode.HandsFreeState, mode.IsActive)));
        try
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            {
                handsFree.SelectedHandsFreeMode = handsFree.HandsFreeModeList[0];
                return ((Component.Contracts.Commands.IAsyncCommand)handsFree.SelectionChanged).ExecuteAsync(null);
            });

            await app.WaitForPageAsync<HearingAidSettingsPage>();
            Assert.True(await HearingSystem.HeadsetMode().IsEnabledAsync(Side.Left));
            Assert.True(await HearingSystem.HeadsetMode().IsEnabledAsync(Side.Right));
            await BackHomeAsync();
            Assert.True((await OpenHandsFreeAsync()).HandsFreeModeList[0].IsActive);
            await GoBackAsync<HearingAidSettingsPage>();
            await BackHomeAsync();
        }
        finally
        {
            await HearingSystem.HeadsetMode().DisableAsync(receiverSide: ReceiverSide.Pair);
        }
    }

    [Fact]
    public async Task TvSoundUnpairConfirmed_RemovesTheStreamerFromTheFake_AndTheListShowsNone()
    {
        var settings = await OpenSettingsAsync();
        await TapAsync(settings, SettingsCellId.UnpairTvSound);
        var tvSound = (TvSoundUnpairingViewModel)(await app.WaitForPageAsync<TvSoundUnpairingPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(tvSound.PairedTvSoundDeviceList.Count == 1));
        var streamer = tvSound.PairedTvSoundDeviceList[0].Name;
        Assert.Equal([streamer], (await HearingSystem.TvStreamer().GetAllTvStreamerAsync(HearingSystem.MasterSide)).Select(device => device.Name));

        HostAlerts.Answer(BasicLocator.CurrentBasic.Resolve<ILocalizationService>().GetLocalizedString(LocalizationKeys.TvSoundUnpairButtonText));
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => tvSound.ItemTappedCommand.ExecuteAsync(tvSound.PairedTvSoundDeviceList[0]));

        await StartedApp.WaitAsync(() => Task.FromResult(tvSound.IsNoDevicePaired));
        Assert.Empty(await HearingSystem.TvStreamer().GetAllTvStreamerAsync(HearingSystem.MasterSide));
        await BasicLocator.CurrentBasic.Resolve<ISqlDatabaseAccess>().ExecuteStatementAsync($"UPDATE TvStreamerEntity SET TvStreamers = '[\"{streamer}\"]'");
        await GoBackAsync<HearingAidSettingsPage>();
        await BackHomeAsync();
    }

    private async Task<HandsFreeViewModel> OpenHandsFreeAsync()
    {
        await TapAsync(await OpenSettingsAsync(), SettingsCellId.HandsFree);
        var handsFree = (HandsFreeViewModel)(await app.WaitForPageAsync<HandsFreePage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(handsFree.HandsFreeModeList != null));
        return handsFree;
    }

    private async Task<string> FakeFlightModeAsync()
    {
        var rows = await BasicLocator.CurrentBasic.Resolve<ISqlDatabaseAccess>().ExecuteStatementAsync("SELECT IsEnabled FROM FlightModeEntity ORDER BY Side");
        return string.Join(",", rows.Select(row => row["IsEnabled"]));
    }

    private Task TapAsync(HearingAidSettingsPageViewModel settings, SettingsCellId row) =>
        app.Platform.MainThread.InvokeOnMainThreadAsync(() => settings.Items.Single(item => item.SettingsCellId == row).MenuItemFunc());

    private async Task GoBackAsync<TPage>() where TPage : Microsoft.Maui.Controls.Page
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<TPage>();
    }

    private async Task<HearingAidSettingsPageViewModel> OpenSettingsAsync()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        await app.Platform.NavigateAsync(DraladexViewPaths.HearingAidSettingsPage);
        var settings = (HearingAidSettingsPageViewModel)(await app.WaitForPageAsync<HearingAidSettingsPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(settings.Items.Any(item => item.SettingsCellId == SettingsCellId.UnpairTvSound)));
        return settings;
    }

    private Task BackHomeAsync() => GoBackAsync<Views.Home.HomePage>();
}
