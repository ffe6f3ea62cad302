using Component.Branding.Abstractions.Constants;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Enums;
using DRALADEX.Sidebar.FlightMode;
using DRALADEX.Sidebar.Models;
using DRALADEX.Sidebar.Models.Utilities;
using DRALADEX.Sidebar.Viewmodels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Sidebar.Tests;

public class SidebarTests : IDisposable
{
    private readonly SidebarApp _app = new();
    private readonly Devices _devices;

    public SidebarTests()
    {
        _devices = new Devices(() => _app.HearingSystem);
    }

    public void Dispose() => _app.Dispose();

    private static async Task Until(Func<bool> condition)
    {
        var deadline = DateTime.UtcNow.AddSeconds(20);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < deadline, "condition not met in time");
            await Task.Delay(20);
        }
    }

    [Fact]
    public async Task LowBatteryInterval_ThePickedRowIsWrittenToBothSidesAndItsIndexStored()
    {
        var hearingSystem = await _app.ConnectAsync();
        var viewModel = _app.Resolve<LowBatteryIntervalViewModel>();
        await viewModel.OnNavigatedTo(null);
        await Until(() => viewModel.IntervalList[2].SettingsItemData.IsSelected);
        Assert.Equal(2, await _app.Resolve<ILowBatteryIntervalService>().GetLowBatteryIntervalIndex());

        viewModel.SelectedItem = viewModel.IntervalList[1];
        await Until(() => _app.Navigated.Count > 0);

        Assert.Equal(BeepInterval.ThreeMinutes, await hearingSystem.Battery().GetLowBatteryBeepIntervalAsync(Side.Left));
        Assert.Equal(BeepInterval.ThreeMinutes, await hearingSystem.Battery().GetLowBatteryBeepIntervalAsync(Side.Right));
        Assert.Equal(1, _app.LowBatteryIntervalTimeSelected);
        Assert.Equal("/draladex/hearingaidsettings?LowBatteryIntervalChanged", _app.Navigated.Single());
    }

    [Fact]
    public async Task BatterySettings_WithoutHearingAidsFallBackToTheStoredIndex()
    {
        _app.LowBatteryIntervalTimeSelected = 3;
        _app.PowerOnDelayIntervalSelected = 2;
        var lowBattery = _app.Resolve<ILowBatteryIntervalService>();
        var powerOnDelay = _app.Resolve<IPowerOnDelayService>();

        Assert.Equal(3, await lowBattery.GetLowBatteryIntervalIndex());
        Assert.Equal(2, await powerOnDelay.GetPowerOnDelayIndex());
        Assert.False(lowBattery.IsLowBatteryIntervalEnabled());
        Assert.Equal(7, lowBattery.GetLowBatteryIntervalNum(3));
        Assert.Equal(0, lowBattery.GetLowBatteryIntervalNum(4));
        Assert.Equal(18, powerOnDelay.GetPowerOnDelayIntervalNum(3));
        Assert.Equal(0, powerOnDelay.GetPowerOnDelayIntervalNum(-1));
    }

    [Fact]
    public async Task PowerOnDelay_ThePickedRowIsWrittenToBothSidesAndItsIndexStored()
    {
        var hearingSystem = await _app.ConnectAsync();
        var viewModel = _app.Resolve<PowerOnDelayViewModel>();
        await Until(() => viewModel.IntervalList[1].SettingsItemData.IsSelected);
        Assert.Equal(1, _app.PowerOnDelayIntervalSelected);
        Assert.Equal(1, await _app.Resolve<IPowerOnDelayService>().GetPowerOnDelayIndex());

        viewModel.SelectedItem = viewModel.IntervalList[2];
        await Until(() => _app.Navigated.Count > 0);

        Assert.Equal(Delay.ExtraShort, await hearingSystem.Battery().GetPowerOnDelayAsync(Side.Left));
        Assert.Equal(Delay.ExtraShort, await hearingSystem.Battery().GetPowerOnDelayAsync(Side.Right));
        Assert.Equal(2, _app.PowerOnDelayIntervalSelected);
        Assert.Equal("/draladex/hearingaidsettings?PowerOnDelayChanged", _app.Navigated.Single());
    }

    [Fact]
    public async Task CallControl_TogglesAreWrittenToTheHearingAidsAndTracked()
    {
        _app.DeviceInfo.Platform = DevicePlatform.iOS;
        _app.Features[ToggleFeatureConstantKeys.CallControl] = FeatureStatus.On;
        _devices.Support = CallControlSupport.Cis;
        await _app.ConnectAsync(_devices.All);
        var viewModel = _app.Resolve<CallControlViewModel>();
        await viewModel.OnNavigatedTo(null);
        await Until(() => viewModel.IsCallControlModeLoaded);
        Assert.Equal(CallControlSupport.Cis, viewModel.CallControlSupport);
        Assert.Equal("[Call_Control_Tapping_Title]", viewModel.Title);
        Assert.True(viewModel.IsSoundFeedbackVisible);

        viewModel.CallControlToggle = true;
        await viewModel.CallControlToggledCommand.ExecuteAsync(null);
        viewModel.SoundFeedbackToggle = true;
        await viewModel.SoundFeedbackToggledCommand.ExecuteAsync(null);

        Assert.True(_devices.CallControl[Side.Left] && _devices.CallControl[Side.Right]);
        Assert.True(_devices.Indicator[Side.Right]);
        Assert.False(_devices.Indicator[Side.Left]);
        Assert.Equal([("SettingChanged", "TapControlStatus", (object)"enabled"), ("SettingChanged", "SoundFeedbackStatus", "enabled")], _app.Tracked);
    }

    [Fact]
    public async Task CallControl_SupportFollowsPlatformBrandAndDeviceWithTheCachedAnswerOnAnUnknownReply()
    {
        await _app.ConnectAsync(_devices.All);
        var service = _app.Resolve<ICallControlService>();
        Assert.False(await service.IsFeatureSupportedAsync());

        _app.DeviceInfo.Platform = DevicePlatform.iOS;
        _app.Features[ToggleFeatureConstantKeys.CallControl] = FeatureStatus.On;
        _devices.Support = CallControlSupport.Cis;
        Assert.True(await service.IsFeatureSupportedAsync());
        _devices.Support = CallControlSupport.ErrorUnknown;
        Assert.True(await service.IsFeatureSupportedAsync());
        _devices.Support = CallControlSupport.No;
        Assert.False(await service.IsFeatureSupportedAsync());
        Assert.False(await _app.Configuration.GetConfiguration(ConfigurationKeys.IsCallControlSupported));
    }

    [Fact]
    public async Task HandsFree_PickingAModeSwitchesHeadsetModeAndIsTracked()
    {
        _app.DeviceInfo.Platform = DevicePlatform.iOS;
        _app.DeviceInfo.Version = new Version(16, 2);
        _app.Features[ToggleFeatureConstantKeys.HandsFree] = FeatureStatus.On;
        await _app.ConnectAsync(_devices.All);
        var service = _app.Resolve<IHandsFreeService>();
        await service.StartServiceAsync();
        Assert.True(await _app.Configuration.GetConfiguration(ConfigurationKeys.IsHandsFreeSupported));

        var viewModel = _app.Resolve<HandsFreeViewModel>();
        await Until(() => viewModel.HandsFreeModeList != null);
        Assert.True(viewModel.HandsFreeModeList[1].IsActive);
        viewModel.SelectedHandsFreeMode = viewModel.HandsFreeModeList[0];
        await ((Component.Contracts.Commands.IAsyncCommand)viewModel.SelectionChanged).ExecuteAsync(null);

        Assert.True(_devices.Headset[Side.Left] && _devices.Headset[Side.Right]);
        Assert.True(viewModel.HandsFreeModeList[0].IsActive);
        Assert.False(viewModel.HandsFreeModeList[1].IsActive);
        Assert.Equal([("SettingChanged", "HandsFreeStateChange", (object)"Active")], _app.Tracked);
        Assert.Equal(["back"], _app.Navigated);
    }

    [Fact]
    public async Task HandsFree_IsRefusedDuringACallAndUnsupportedBelowIos151()
    {
        _app.DeviceInfo.Platform = DevicePlatform.iOS;
        _app.DeviceInfo.Version = new Version(15, 0, 9);
        _app.Features[ToggleFeatureConstantKeys.HandsFree] = FeatureStatus.On;
        await _app.ConnectAsync(_devices.All);
        Assert.False(await _app.Resolve<IHandsFreeService>().IsFeatureSupportedAsync());

        _devices.Streaming = true;
        var viewModel = _app.Resolve<HandsFreeViewModel>();
        await Until(() => viewModel.HandsFreeModeList != null);
        viewModel.SelectedHandsFreeMode = viewModel.HandsFreeModeList[0];
        await ((Component.Contracts.Commands.IAsyncCommand)viewModel.SelectionChanged).ExecuteAsync(null);

        Assert.False(_devices.Headset[Side.Left]);
        Assert.Equal("[Headset_DuringCall_Error_Info]", _app.Dialogs.Single().Message);
        Assert.Empty(_app.Tracked);
    }

    [Fact]
    public async Task TvSound_ConfirmedUnpairRemovesTheStreamerAndIsTracked()
    {
        _devices.Streamers.Add(new TvStreamer("Living room"));
        await _app.ConnectAsync(_devices.All);
        var viewModel = _app.Resolve<TvSoundUnpairingViewModel>();
        await viewModel.OnNavigatedTo(null);
        await Until(() => _app.Tracked.Count == 1);
        Assert.Equal("Living room", viewModel.PairedTvSoundDeviceList.Single().Name);

        await viewModel.ItemTappedCommand.ExecuteAsync(viewModel.PairedTvSoundDeviceList[0]);
        _app.Dialogs.Single().CancelAction();
        await Until(() => _app.Tracked.Count == 3);

        Assert.Empty(_devices.Streamers);
        Assert.True(viewModel.IsNoDevicePaired);
        Assert.Equal([("TvStreamer", "TvStreamersBondedCount", (object)"1"), ("TvStreamer", "TvStreamerUnpairSuccess", "True"), ("TvStreamer", "TvStreamersBondedCount", "0")], _app.Tracked);
        Assert.False(await _app.Resolve<ITvSoundService>().IsFeatureSupportedAsync());
    }

    [Fact]
    public async Task FlightMode_TheBluetoothToggleSwitchesFlightModeOnOverBluetoothUntilTheAidsDisconnect()
    {
        await _app.ConnectAsync(_devices.All);
        var item = await _app.Resolve<IFlightModeSettingsItemFactory>().CreateFlightModeSettingsItemAsync();
        Assert.Equal(SettingsCellId.FlightMode, item.SettingsCellId);
        Assert.True(item.SettingsItemData.SettingsCellSwitch);

        var toggle = _app.Resolve<IBluetoothSwitchStateManager>();
        Assert.True(await toggle.TurnOffBluetoothToggleAsync());

        Assert.Equal(ConnectionState.Disconnected, _app.Resolve<IConnectionStateProvider>().ConnectionState);
        Assert.False(await toggle.GetCurrentBluetoothState());
        await Until(() => _app.Configuration.GetConfiguration(ConfigurationKeys.CurrentFlightModeState).Result);
        Assert.True(await _app.Resolve<IFlightModeService>().IsFlightModeOn());
        Assert.Equal("dismissed", _app.Loading.Last());
    }

    [Fact]
    public async Task FlightMode_CannotBeSwitchedOffWithoutTheAcousticChannel()
    {
        await _app.ConnectAsync(_devices.All);

        Assert.Equal(FlightModeToggleResult.GenericFailure, await _app.Resolve<IBluetoothSwitchStateManager>().TurnOnBluetoothToggleAsync());
        Assert.Equal(["[HearingAidSettings_BluetoothMode_TurnOn]", "dismissed"], _app.Loading);
    }

    [Fact]
    public async Task MotionDetection_StartsAfterThePermissionIsGrantedAndStoresItsState()
    {
        _app.MotionPermissionAnswer = PermissionStatus.Granted;
        await _app.ConnectAsync();
        var service = _app.Resolve<IMotionDetectionService>();
        await Until(() => service.State == FeatureStatus.Disabled);

        Assert.True(await service.StartAsync());

        Assert.Equal(FeatureStatus.Enabled, service.State);
        Assert.Same(_app.HearingSystem, _app.DetectingOn);
        await Until(() => _app.Configuration.GetConfiguration(ConfigurationKeys.MotionDetectionState).Result == FeatureStatus.Enabled);
    }

    [Fact]
    public async Task MotionDetection_ADeniedPermissionDisablesIt()
    {
        await _app.ConnectAsync();
        var service = _app.Resolve<IMotionDetectionService>();
        await Until(() => service.State == FeatureStatus.Disabled);

        Assert.False(await service.StartAsync());
        Assert.Equal(FeatureStatus.Disabled, service.State);
        Assert.Null(_app.DetectingOn);
    }

    [Fact]
    public async Task RemoteFineTuning_OpensTheFittingWorkflowFromSettings()
    {
        await _app.Resolve<IRemoteFineTuningService>().NavigateToAsyncFittingWorkflow();

        Assert.Equal(["fitting:InSettings"], _app.Navigated);
    }
}
