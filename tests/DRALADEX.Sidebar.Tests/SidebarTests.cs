using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Abstraction.Persistency;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Core.ViewModels.Setup;
using DRALADEX.Core.Views.HandsFree;
using DRALADEX.Core.Views.Setup;
using DRALADEX.Host;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Glue;
using DRALADEX.Sidebar.Localization;
using DRALADEX.Sidebar.Models.Utilities;
using DRALADEX.Sidebar.Viewmodels;
using Maui.Essentials.Host;
using Microsoft.Maui.Devices;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using BrandingKeys = Component.Branding.ConfigurationKeys;

namespace DRALADEX.Sidebar.Tests;

/// <summary>
/// The sidebar's rules in the started app with the fake hearing aids connected: call control on an
/// iOS host under a brand that offers it (Dravenia), a hands-free change during a call, the battery
/// settings with the aids disconnected. The fakes' rows, the host and the brand are set for a case
/// and set back.
/// </summary>
[Collection(nameof(StartedApp))]
public class SidebarTests(StartedApp app)
{
    private static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static IHearingSystem HearingSystem => Resolve<IBleHearingSystemProvider>().BleHearingSystem;

    private static HostDeviceInfo DeviceInfo => (HostDeviceInfo)Resolve<IDeviceInfo>();

    [Fact]
    public async Task CallControl_OnIos_FollowsTheFakesSupport_AndKeepsTheCachedAnswerOnAnUnknownReply()
    {
        await app.WaitForPageAsync<HomePage>();
        var service = Resolve<ICallControlService>();
        await UseCallControlOnIosAsync();
        try
        {
            await SetFakeCallControlAsync(CallControlSupport.Cis);
            Assert.True(await service.IsFeatureSupportedAsync());
            await SetFakeCallControlAsync(CallControlSupport.ErrorUnknown);
            Assert.True(await service.IsFeatureSupportedAsync());
            await SetFakeCallControlAsync(CallControlSupport.No);
            Assert.False(await service.IsFeatureSupportedAsync());
            Assert.False(await Resolve<IConfigurationService>().GetConfiguration(ConfigurationKeys.IsCallControlSupported));
        }
        finally
        {
            await RestoreCallControlAsync();
        }
    }

    [Fact]
    public async Task CallControlPage_OnIos_ItsTogglesWriteBothFakeSides_AndTheSoundFeedbackTheMasterSide_WhichThePageReadsBack()
    {
        await app.WaitForPageAsync<HomePage>();
        await UseCallControlOnIosAsync();
        try
        {
            await SetFakeCallControlAsync(CallControlSupport.Cis);
            var viewModel = Resolve<CallControlViewModel>();
            await viewModel.OnNavigatedTo(null);
            await StartedApp.WaitAsync(() => Task.FromResult(viewModel.IsCallControlModeLoaded));
            Assert.Equal(CallControlSupport.Cis, viewModel.CallControlSupport);
            Assert.True(viewModel.IsSoundFeedbackVisible);

            viewModel.CallControlToggle = true;
            await viewModel.CallControlToggledCommand.ExecuteAsync(null);
            viewModel.SoundFeedbackToggle = true;
            await viewModel.SoundFeedbackToggledCommand.ExecuteAsync(null);

            Assert.Equal($"{(int)CallControlSupport.Yes},{(int)CallControlSupport.Yes}", await FakeRowsAsync("SELECT CallControl FROM CallControlEntity ORDER BY Side"));
            Assert.Equal((true, false), (await HearingSystem.CallControlIndicator().IsEnabledAsync(Side.Left), await HearingSystem.CallControlIndicator().IsEnabledAsync(Side.Right)));
            Assert.True(await Resolve<ISoundFeedbackService>().IsEnabledAsync());
        }
        finally
        {
            await HearingSystem.CallControlIndicator().DisableAsync(ReceiverSide.Both);
            await RestoreCallControlAsync();
        }
    }

    [Fact]
    public async Task HandsFreeModeChosenDuringACall_IsRefusedWithTheOngoingCallAlert_AndTheFakesHeadsetModeStaysOff()
    {
        await Resolve<ISqlDatabaseAccess>().ExecuteStatementAsync("UPDATE HeadsetModeEntity SET IsStreamingActive = 1");
        try
        {
            await app.WaitForPageAsync<HomePage>();
            await app.Platform.NavigateAsync(DraladexViewPaths.HearingAidSettingsPage);
            var settings = (HearingAidSettingsPageViewModel)(await app.WaitForPageAsync<HearingAidSettingsPage>()).BindingContext;
            await StartedApp.WaitAsync(() => Task.FromResult(settings.Items.Any(item => item.SettingsCellId == SettingsCellId.HandsFree)));
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => settings.Items.Single(item => item.SettingsCellId == SettingsCellId.HandsFree).MenuItemFunc());
            var handsFree = (HandsFreeViewModel)(await app.WaitForPageAsync<HandsFreePage>()).BindingContext;
            await StartedApp.WaitAsync(() => Task.FromResult(handsFree.HandsFreeModeList != null));
            var alerts = HostAlerts.Shown.Count;

            await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            {
                handsFree.SelectedHandsFreeMode = handsFree.HandsFreeModeList[0];
                return ((Component.Contracts.Commands.IAsyncCommand)handsFree.SelectionChanged).ExecuteAsync(null);
            });

            var message = Resolve<ILocalizationService>().GetLocalizedString(LocalizationKeys.HandsFreeDuringCallErrorMessage);
            await StartedApp.WaitAsync(() => Task.FromResult(HostAlerts.Shown.Skip(alerts).Any(alert => alert.Contains(message))));
            Assert.False(await HearingSystem.HeadsetMode().IsEnabledAsync(Side.Left));
            Assert.False(await HearingSystem.HeadsetMode().IsEnabledAsync(Side.Right));
            await GoBackAsync<HearingAidSettingsPage>();
            await GoBackAsync<HomePage>();
        }
        finally
        {
            await Resolve<ISqlDatabaseAccess>().ExecuteStatementAsync("UPDATE HeadsetModeEntity SET IsStreamingActive = 0");
        }
    }

    [Fact]
    public async Task BatterySettings_WithTheFakesDisconnected_FallBackToTheStoredRows()
    {
        await app.WaitForPageAsync<HomePage>();
        var glue = Resolve<IConfigurationManagerGlue>();
        var stored = (glue.LowBatteryIntervalTimeSelected, glue.PowerOnDelayIntervalSelected);
        await app.Platform.NavigateAsync(DraladexViewPaths.FakeHearingAidsPage);
        var fakes = (FakeHearingAidsViewModel)(await app.WaitForPageAsync<FakeHearingAidsPage>()).BindingContext;
        try
        {
            glue.LowBatteryIntervalTimeSelected = 3;
            glue.PowerOnDelayIntervalSelected = 2;
            await SetFakesConnectionAsync(fakes, ConnectionStatus.Disconnected);
            var lowBattery = Resolve<ILowBatteryIntervalService>();
            var powerOnDelay = Resolve<IPowerOnDelayService>();
            await StartedApp.WaitAsync(() => Task.FromResult(!lowBattery.IsLowBatteryIntervalEnabled()));

            Assert.Equal(3, await lowBattery.GetLowBatteryIntervalIndex());
            Assert.Equal(2, await powerOnDelay.GetPowerOnDelayIndex());
            Assert.Equal((7, 0), (lowBattery.GetLowBatteryIntervalNum(3), lowBattery.GetLowBatteryIntervalNum(4)));
            Assert.Equal((18, 0), (powerOnDelay.GetPowerOnDelayIntervalNum(3), powerOnDelay.GetPowerOnDelayIntervalNum(-1)));
        }
        finally
        {
            await SetFakesConnectionAsync(fakes, ConnectionStatus.Connected);
            (glue.LowBatteryIntervalTimeSelected, glue.PowerOnDelayIntervalSelected) = stored;
        }

        await StartedApp.WaitAsync(() => Task.FromResult(Resolve<IConnectionStateProvider>().ConnectionState == ConnectionState.Connected));
        await GoBackAsync<HomePage>();
    }

    private Task SetFakesConnectionAsync(FakeHearingAidsViewModel fakes, ConnectionStatus status) =>
        app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            fakes.HearingAidControl.SelectedConnectionStatusLeft = status.ToString();
            fakes.HearingAidControl.SelectedConnectionStatusRight = status.ToString();
        });

    private static Task SetFakeCallControlAsync(CallControlSupport support) =>
        Resolve<ISqlDatabaseAccess>().ExecuteStatementAsync($"UPDATE CallControlEntity SET CallControl = {(int)support}");

    private static async Task UseCallControlOnIosAsync()
    {
        DeviceInfo.Platform = DevicePlatform.iOS;
        await Resolve<IConfigurationService>().SetConfiguration(BrandingKeys.SubBrandKey, "dravenia");
    }

    private static async Task RestoreCallControlAsync()
    {
        DeviceInfo.Platform = DevicePlatform.Android;
        await Resolve<IConfigurationService>().SetConfiguration(BrandingKeys.SubBrandKey, string.Empty);
        await SetFakeCallControlAsync(CallControlSupport.Yes);
        await Resolve<IConfigurationService>().DeleteConfiguration(ConfigurationKeys.IsCallControlSupported);
    }

    private static async Task<string> FakeRowsAsync(string query) =>
        string.Join(",", (await Resolve<ISqlDatabaseAccess>().ExecuteStatementAsync(query)).Select(row => row.Values.Single()));

    private async Task GoBackAsync<TPage>() where TPage : Microsoft.Maui.Controls.Page
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Resolve<INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<TPage>();
    }
}
