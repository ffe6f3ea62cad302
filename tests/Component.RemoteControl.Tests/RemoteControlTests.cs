using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.ViewModels;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Host;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using RENBEVIA.Foundation.Audio.Abstractions.Exception;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Platform = RENBEVIA.Foundation.Shared.Abstractions.Models.Platform;

namespace Component.RemoteControl.Tests;

/// <summary>
/// The remote control of the started app on its connected fake hearing aids: the tabs' view models,
/// the services behind them and the app's helper for them, taken from the app's container.
/// </summary>
[Collection(nameof(StartedApp))]
public class RemoteControlTests(StartedApp app)
{
    private static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static IHearingSystem HearingSystem => Resolve<IBleHearingSystemProvider>().BleHearingSystem;

    private Task OnMainThread(Func<Task> work) => app.Platform.MainThread.InvokeOnMainThreadAsync(work);

    [Fact]
    public async Task VolumeTab_ShowsTheHearingAidsVolume_AndALeftSliderMoveIsWrittenAndCachedForTheProgram()
    {
        await app.WaitForPageAsync<HomePage>();
        var volume = HearingSystem.Volume();
        var (left, right) = (await volume.GetAsync(Side.Left), await volume.GetAsync(Side.Right));
        var volumeTab = Resolve<VolumeViewModel>();
        await OnMainThread(() => volumeTab.OnNavigatedTo());
        Assert.Equal((left.SliderValue, right.SliderValue), (volumeTab.LeftSliderValue, volumeTab.RightSliderValue));
        var moved = left.SliderValue == 3 ? 4 : 3;
        try
        {
            await OnMainThread(() =>
            {
                volumeTab.LeftSliderValue = moved;
                return volumeTab.LeftSliderValueChangedCommand.ExecuteAsync();
            });

            Assert.Equal(moved, (await volume.GetAsync(Side.Left)).SliderValue);
            Assert.Equal(right.SliderValue, (await volume.GetAsync(Side.Right)).SliderValue);
            Assert.Equal(moved, (await Resolve<IProgramService>().GetCurrentProgram()).VcValueLeft);
        }
        finally
        {
            await volume.WriteAsync(left, CancellationToken.None, ReceiverSide.Left);
        }
    }

    [Fact]
    public async Task CrosTab_DisablesTheTransmitterSlider_WhenTheProgramHasNoCrosVolume()
    {
        await app.WaitForPageAsync<HomePage>();
        var database = Resolve<IDatabaseFacade>();
        var rows = await database.AllAsync<IsSupportedEntity>();
        try
        {
            foreach (var row in rows)
            {
                row.CrosVolumeSupported = false;
                await database.UpdateAsync(row);
            }

            var crosTab = Resolve<CrosBiCrosViewModel>();
            await OnMainThread(() => crosTab.OnNavigatedTo());

            Assert.Equal((true, false), (crosTab.IsLeftSliderEnabled, crosTab.IsRightSliderEnabled));
        }
        finally
        {
            foreach (var row in rows)
            {
                row.CrosVolumeSupported = true;
                await database.UpdateAsync(row);
            }
        }
    }

    [Fact]
    public async Task WithoutAnyHearingSystem_AVolumeWriteFailsWithoutThrowing_AndHomeShowsOnlyTheVolumeTab()
    {
        await app.WaitForPageAsync<HomePage>();
        var provider = Resolve<IHearingSystemProvider>();
        var fake = provider.BleHearingSystem;
        await provider.DeselectAsync(CancellationToken.None);
        try
        {
            Assert.False(await Resolve<IVolumeCommandsHandler>().WriteVolumeAsync(5, ReceiverSide.Left));

            var tabs = Resolve<TabControlViewModel>();
            await OnMainThread(() => tabs.NavigatedTo());
            Assert.Equal((true, false, false), (tabs.HomeModel.IsVolumeTabVisible, tabs.HomeModel.IsTinnitusTabVisible, tabs.HomeModel.IsDirectionalHearingTabVisible));
            Assert.Equal(Enums.Tab.Volume, tabs.HomeModel.TabContent.SelectedTab);
        }
        finally
        {
            await provider.SelectAsync(fake, CancellationToken.None);
        }
    }

    [Fact]
    public async Task DirectionalHearing_IsRefusedOnHic3WithCros_AndOtherwiseAskedOfTheHearingAids()
    {
        await app.WaitForPageAsync<HomePage>();
        var directionalHearing = Resolve<IDirectionalHearingService>();
        var intelliZoom = HearingSystem.GetExtension<IIntelliZoomExtension>();
        var platform = await HearingSystem.Platform().GetAsync(HearingSystem.MasterSide);
        var sql = Resolve<ISqlDatabaseAccess>();
        await sql.ExecuteStatementAsync("update CrosVolumeEntity set IsCros = 1");
        try
        {
            Assert.True(await Resolve<ICrosVolumeService>().IsSupportedAsync());
            await SetPlatformAsync(Platform.HIC3);
            Assert.False(await directionalHearing.IsDirectionalHearingSupported(ProgramId.Universal));

            await SetPlatformAsync(Platform.P4);
            Assert.Equal(await intelliZoom.IsSupportedAsync(Side.Left, ProgramId.Universal, CancellationToken.None),
                await directionalHearing.IsDirectionalHearingSupported(ProgramId.Universal));
        }
        finally
        {
            await sql.ExecuteStatementAsync("update CrosVolumeEntity set IsCros = 0");
            await SetPlatformAsync(platform);
        }
    }

    [Fact]
    public async Task ExceptionHandler_ShowsToneErrorsInTheAppsDialog_AndLetsUnknownErrorsThrough()
    {
        await app.WaitForPageAsync<HomePage>();
        var handler = Resolve<IExceptionHandler>();
        var message = $"tone {Guid.NewGuid()}";

        await OnMainThread(() => handler.SafeHandleHaExceptions(() => throw new ToneStatusException(message)));
        await Assert.ThrowsAsync<InvalidOperationException>(() => handler.SafeHandleHaExceptions(() => throw new InvalidOperationException()));

        await StartedApp.WaitAsync(() => Task.FromResult(HostAlerts.Shown.Any(shown => shown.Contains(message))));
    }

    private Task SetPlatformAsync(Platform platform) => OnMainThread(() =>
    {
        var fakes = Resolve<FakeHearingAidsViewModel>();
        fakes.SelectedPlatform = platform.ToString();
        return fakes.UpdateHearingSystemPlatformsCommand.ExecuteAsync(null);
    });
}
