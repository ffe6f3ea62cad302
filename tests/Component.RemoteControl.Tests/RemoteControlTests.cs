using Component.Branding.Abstractions.Constants;
using Component.Contracts.Models;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Models;
using Component.RemoteControl.ViewModels;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Tests;

public class RemoteControlTests
{
    [Fact]
    public async Task VolumeTab_ShowsTheHearingAidsVolume_AndALeftSliderMoveIsWrittenCachedAndTracked()
    {
        using var app = new RemoteControlApp();
        var hearingSystem = await app.ConnectAsync();
        var volumeTab = app.Resolve<VolumeViewModel>();

        await volumeTab.OnNavigatedTo();
        Assert.Equal((16, 8, 16, 8), (volumeTab.LeftMaxValue, volumeTab.LeftSliderValue, volumeTab.RightMaxValue, volumeTab.RightSliderValue));

        volumeTab.LeftSliderValue = 3;
        await volumeTab.LeftSliderValueChangedCommand.ExecuteAsync();

        Assert.Equal(3, (await hearingSystem.Volume().GetAsync(Side.Left)).SliderValue);
        Assert.Equal(8, (await hearingSystem.Volume().GetAsync(Side.Right)).SliderValue);
        Assert.Equal(3, (await app.Resolve<IProgramService>().GetCurrentProgram()).VcValueLeft);
        Assert.Contains(("RCChange", "VolumeChangeValueLeft", (object)"3"), app.Tracked);
    }

    [Fact]
    public async Task SplittingTheSliders_AnnouncesStoresAndTracksTheChoice()
    {
        using var app = new RemoteControlApp();
        await app.ConnectAsync();
        var volumeTab = app.Resolve<VolumeViewModel>();

        volumeTab.AdjustIndependentCommand.Execute(null);

        Assert.True(volumeTab.AdjustIndependentlyEnabled);
        Assert.Equal("[Accessibility_Split_VolumeSlider_Feedback]", Assert.Single(app.Announced));
        Assert.Equal(true, app.Configuration.Values.Single(value => value.Key.EndsWith("AdjustIndependentlyKey")).Value);
        Assert.Contains(("AppSetup", "VolumeDecoupleAction", (object)"True"), app.Tracked);
    }

    [Fact]
    public async Task CrosTab_DisablesTheTransmitterSlider_WhenTheProgramHasNoCrosVolume()
    {
        using var app = new RemoteControlApp();
        await app.ConnectAsync();
        var database = app.Resolve<IDatabaseFacade>();
        foreach (var supportRow in await database.AllAsync<IsSupportedEntity>())
        {
            supportRow.CrosVolumeSupported = false;
            await database.UpdateAsync(supportRow);
        }

        var crosTab = app.Resolve<CrosBiCrosViewModel>();
        await crosTab.OnNavigatedTo();

        Assert.Equal((true, false), (crosTab.IsLeftSliderEnabled, crosTab.IsRightSliderEnabled));
    }

    [Fact]
    public async Task TinnitusTab_ShowsWaves_WhenTheBrandEnablesThem()
    {
        using var app = new RemoteControlApp();
        await app.ConnectAsync();
        app.Features[ToggleFeatureConstantKeys.TinnitusControlWaves] = FeatureStatus.Enabled;
        var tinnitusTab = app.Resolve<TinnitusVolumeViewModel>();

        await tinnitusTab.OnNavigatedTo();

        Assert.True(tinnitusTab.IsTinnitusWaveAvailable);
    }

    [Fact]
    public async Task VolumeWrite_WithoutAnyHearingSystem_ReportsFailureInsteadOfThrowing()
    {
        using var app = new RemoteControlApp();

        Assert.False(await app.Resolve<IVolumeCommandsHandler>().WriteVolumeAsync(5, ReceiverSide.Left));
    }

    [Fact]
    public async Task HomeTabs_WithoutAnyHearingSystem_ShowOnlyTheVolumeTab()
    {
        using var app = new RemoteControlApp();
        var tabs = app.Resolve<TabControlViewModel>();

        await tabs.NavigatedTo();

        Assert.Equal((true, false, false, false), (tabs.HomeModel.IsVolumeTabVisible, tabs.HomeModel.IsTinnitusTabVisible, tabs.HomeModel.IsDirectionalHearingTabVisible, tabs.HomeModel.ProgramSwitchAvailable));
        Assert.Equal(Enums.Tab.Volume, tabs.HomeModel.TabContent.SelectedTab);
    }

    [Fact]
    public async Task ProgramList_RenamedProgram_IsStoredAndCounted()
    {
        using var app = new RemoteControlApp();
        await app.ConnectAsync();
        var programList = app.Resolve<ProgramListingViewModel>();
        await programList.OnNavigatedTo(null);
        await WaitUntil(() => programList.Programs?.FirstOrDefault()?.IsSelected == true);
        var program = programList.Programs.First();
        Assert.True(program.IsSelected);

        program.EditableProgramName = "Garden";
        programList.SaveProgramsCommand.Execute(null);
        await WaitUntil(() => app.Tracked.Any(entry => entry.Name == "NumberOfProgramNamesModified"));

        Assert.Contains(("AppSetup", "NumberOfProgramNamesModified", (object)"1"), app.Tracked);
        Assert.Equal("[Accessibility_ProgramList_Save_Feedback]", Assert.Single(app.Announced));
        await WaitUntil(() => app.Resolve<Component.Contracts.IDatabaseStorageService>().GetEntries<Program>().Result.Any(row => row.UserDefinedName == "Garden"));
    }

    [Fact]
    public async Task MyModeList_ChosenMode_IsWrittenToTheHearingAidsAndKeptAsFavourite()
    {
        using var app = new RemoteControlApp();
        var hearingSystem = await app.ConnectAsync();
        var modes = app.Resolve<MyModeListViewModel>();
        modes.SelectedMode = modes.MyModes.Single(mode => mode.MyMode == TemporaryHearingInstrumentSetting.Relax);

        modes.SetMyModeCommand.Execute(null);
        await WaitUntil(() => app.Navigated.Contains("back"));

        var modeExtension = hearingSystem.GetExtension<ITemporaryHearingInstrumentSettingsExtension>();
        Assert.Equal(TemporaryHearingInstrumentSetting.Relax, await modeExtension.GetAsync(Side.Right));
        Assert.Equal(TemporaryHearingInstrumentSetting.Relax, await app.Resolve<IMyModeService>().GetFavoriteMode());
    }

    [Fact]
    public async Task StreamingVolumeSlider_WritesTheStreamingVolumeAndTracksIt()
    {
        using var app = new RemoteControlApp();
        var hearingSystem = await app.ConnectAsync();
        var streaming = app.Resolve<StreamingViewModel>();
        streaming.StreamingData.ObleVolumeSliderValue = 5;

        await streaming.OnStreamingValueChangedCommand.ExecuteAsync();

        Assert.Equal(5, (await hearingSystem.Streaming().GetVolumeAsync(Side.Left)).SliderValue);
        Assert.Contains(("RCChange", "VolumeChangeValue", (object)"5"), app.Tracked);
    }

    [Fact]
    public async Task DirectionalHearing_IsRefusedOnHic3WithCros_AndOtherwiseAskedOfTheHearingAids()
    {
        using var app = new RemoteControlApp();
        await app.ConnectAsync();
        var directionalHearing = app.Resolve<IDirectionalHearingService>();
        var intelliZoom = app.HearingSystem.GetExtension<IIntelliZoomExtension>();
        Assert.True(await app.Resolve<ICrosVolumeService>().IsSupportedAsync());

        app.HaPlatform = Platform.HIC3;
        Assert.False(await directionalHearing.IsDirectionalHearingSupported(ProgramId.Universal));

        app.HaPlatform = Platform.P4;
        Assert.Equal(await intelliZoom.IsSupportedAsync(Side.Left, ProgramId.Universal, CancellationToken.None),
            await directionalHearing.IsDirectionalHearingSupported(ProgramId.Universal));
    }

    [Fact]
    public async Task ExceptionHandler_ShowsToneErrors_AndLetsUnknownErrorsThrough()
    {
        using var app = new RemoteControlApp();
        var handler = app.Resolve<IExceptionHandler>();

        await handler.SafeHandleHaExceptions(() => throw new ToneStatusException("tone"));
        await Assert.ThrowsAsync<InvalidOperationException>(() => handler.SafeHandleHaExceptions(() => throw new InvalidOperationException()));

        Assert.Equal("tone", Assert.Single(app.ToneErrors).Message);
    }

    private static async Task WaitUntil(Func<bool> condition)
    {
        for (var attempt = 0; attempt < 100 && !condition(); attempt++)
        {
            await Task.Delay(50);
        }

        Assert.True(condition());
    }
}
