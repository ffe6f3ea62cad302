using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Extensions;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Exceptions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Tests;

/// <summary>
/// The fake hearing aids of the started app, switched on in its debug menu and selected after a scan:
/// what they publish, how the app's discovery finds them and how their features keep each side.
/// </summary>
[Collection(nameof(StartedApp))]
public class FakeHearingSystemTests(StartedApp app)
{
    private static readonly CancellationToken None = CancellationToken.None;

    private async Task<IHearingSystem> ConnectedFakeAsync()
    {
        await app.WaitForPageAsync<HomePage>();
        return BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
    }

    private static Guid LeftGuid(IHearingSystem hearingSystem) => hearingSystem.DiscoveryInformation().GetGuid(Side.Left);

    [Fact]
    public async Task MakeFakesAvailable_PublishesOneBinauralDefaultFake_AndAgainLoadsTheStoredOneInsteadOfCreatingAnother()
    {
        var fake = await ConnectedFakeAsync();
        var published = Assert.Single(FakeHearingSystems.FakeBleHearingSystems);
        Assert.Equal((-1, true, true, "Fake 1 L"), (published.Id, published.HasLeft, published.HasRight, published.Name));

        await BasicLocator.CurrentBasic.Resolve<IFakeHearingSystemRepository>().MakeFakesAvailable(None);

        Assert.Equal(LeftGuid(fake), LeftGuid(Assert.Single(FakeHearingSystems.FakeBleHearingSystems).HearingSystem));
    }

    [Fact]
    public async Task Discovery_ReportsTheFakes_AndFindsThemByTheirIdsOnly()
    {
        var fake = await ConnectedFakeAsync();
        var discovery = BasicLocator.CurrentBasic.Resolve<IDiscovery>();
        var results = new List<IDiscoveryResult>();

        await discovery.DiscoverHearingSystemsAsync(results.Add, None);

        Assert.Equal(LeftGuid(fake), LeftGuid(Assert.Single(results).HearingSystem));
        var ids = fake.Sides.ToDictionary(side => side, side => fake.DiscoveryInformation().GetGuid(side));
        Assert.Equal(LeftGuid(fake), LeftGuid(await discovery.GetBondedHearingSystemsAsync(ids, None)));
        Assert.True(await discovery.IsAvailableAsync(ids[Side.Right], None));
        Assert.False(await discovery.IsAvailableAsync(Guid.NewGuid(), None));
    }

    [Fact]
    public async Task FakeFeatures_ReadAndWriteTheirRowsPerSide()
    {
        var fake = await ConnectedFakeAsync();
        var volume = fake.GetExtension<IVolumeExtension>();
        var (volumeLeft, volumeRight) = (await volume.GetAsync(Side.Left), await volume.GetAsync(Side.Right));
        var battery = (FakeBatteryExtension)fake.GetExtension<IBatteryExtension>();
        var batteryRight = (await battery.GetBatteryLevelAsync(Side.Right, None)).Percentage;
        var deviceState = (FakeDeviceStateExtension)fake.GetExtension<IDeviceStateExtension>();
        var deviceName = fake.GetExtension<IDeviceNameExtension>();
        var nameRight = await deviceName.GetAsync(Side.Right, None);
        var maskMode = fake.GetExtension<IMaskModeExtension>();
        var maskRight = await maskMode.GetAsync(Side.Right);
        var tinnitus = fake.GetExtension<ITinnitusExtension>();
        var tinnitusLeft = await tinnitus.GetAsync(Side.Left);
        var cros = fake.GetExtension<ICrosVolumeExtension>();
        var (crosLeft, crosRight) = (await cros.GetAsync(Side.Left), await cros.GetAsync(Side.Right));
        try
        {
            await volume.WriteAsync(new UniversalVolume(volumeLeft.SliderValue == 3 ? 4 : 3, 20), None, ReceiverSide.Left);
            Assert.NotEqual(volumeLeft.SliderValue, (await volume.GetAsync(Side.Left)).SliderValue);
            Assert.Equal(volumeRight.SliderValue, (await volume.GetAsync(Side.Right)).SliderValue);

            var batteryChanges = new List<BatteryLevelChangedArgs>();
            battery.BatteryLevelChanged += (_, args) => batteryChanges.Add(args);
            await battery.SetBatteryPercentage(ReceiverSide.Right, 15);
            Assert.Equal((Side.Right, 15), (Assert.Single(batteryChanges).Side, batteryChanges[0].LevelInPercent));
            Assert.Equal(15, (await battery.GetBatteryLevelAsync(Side.Right, None)).Percentage);
            Assert.NotEqual(15, (await battery.GetBatteryLevelAsync(Side.Left, None)).Percentage);

            deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Disconnected);
            Assert.Equal((ConnectionStatus.Disconnected, ConnectionStatus.Connected), (deviceState.GetConnectionStatus(Side.Left), deviceState.GetConnectionStatus(Side.Right)));

            await deviceName.WriteAsync("Anna", None, ReceiverSide.Right);
            Assert.Equal(("Fake hearing aid", "Anna"), (await deviceName.GetAsync(Side.Left, None), await deviceName.GetAsync(Side.Right, None)));

            Assert.Equal(new Version(1, 0, 0), await fake.GetExtension<IFirmwareVersionExtension>().GetAsync(Side.Left));

            await maskMode.WriteAsync((MaskMode)1, None, ReceiverSide.Right);
            Assert.Equal(((MaskMode)0, (MaskMode)1), (await maskMode.GetAsync(Side.Left), await maskMode.GetAsync(Side.Right)));

            await tinnitus.WriteAsync(new UniversalVolume(2, 10), None, ReceiverSide.Left);
            Assert.Equal((int?)10, (await tinnitus.GetAsync(Side.Left)).Percentage);

            await cros.WriteAsync(new UniversalVolume(5, 30), None, ReceiverSide.Right);
            Assert.Equal((crosLeft.SliderValue, (int?)5), ((await cros.GetAsync(Side.Left)).SliderValue, (await cros.GetAsync(Side.Right)).SliderValue));
        }
        finally
        {
            await volume.WriteAsync(volumeLeft, None, ReceiverSide.Left);
            await battery.SetBatteryPercentage(ReceiverSide.Right, batteryRight);
            deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Connected);
            await deviceName.WriteAsync(nameRight, None, ReceiverSide.Right);
            await maskMode.WriteAsync(maskRight, None, ReceiverSide.Right);
            await tinnitus.WriteAsync(tinnitusLeft, None, ReceiverSide.Left);
            await cros.WriteAsync(crosRight, None, ReceiverSide.Right);
        }
    }

    [Fact]
    public async Task Extensions_AreKeptPerHearingSystem_SoAWriteReachesTheSubscriberOfAnEarlierRead()
    {
        var fake = await ConnectedFakeAsync();
        var before = await fake.GetExtension<IVolumeExtension>().GetAsync(Side.Right);
        var changes = new List<VolumeChangedArgs>();
        fake.GetExtension<IVolumeExtension>().Changed += (_, args) => changes.Add(args);
        var written = before.SliderValue == 4 ? 5 : 4;

        await fake.GetExtension<IVolumeExtension>().WriteAsync(new UniversalVolume(written, 25), None, ReceiverSide.Both);

        Assert.Equal(new[] { Side.Left, Side.Right }, changes.Select(change => change.Side));
        Assert.Equal(written, (await fake.GetExtension<IVolumeExtension>().GetAsync(Side.Right)).SliderValue);
        await fake.GetExtension<IVolumeExtension>().WriteAsync(before, None, ReceiverSide.Both);
    }

    [Fact]
    public async Task Reading_AnInvalidSide_Throws()
    {
        var fake = await ConnectedFakeAsync();

        await Assert.ThrowsAsync<InvalidSideException>(() => fake.GetExtension<IVolumeExtension>().GetAsync(Side.Invalid).AsTask());
    }

    [Fact]
    public async Task ProgramDependentFeature_IsSupportedOnlyInAProgramLabelledForAllPrograms()
    {
        var fake = await ConnectedFakeAsync();

        Assert.True(await fake.GetExtension<IMaskModeExtension>().IsSupportedAsync(Side.Left, ProgramId.Universal, None));
        Assert.False(await fake.GetExtension<IMaskModeExtension>().IsSupportedAsync(Side.Left, ProgramId.Current, None));
        Assert.False(await fake.GetExtension<ITinnitusExtension>().IsSupportedAsync(Side.Left, ProgramId.Universal, None));
    }
}
