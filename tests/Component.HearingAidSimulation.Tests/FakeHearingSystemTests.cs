using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Extensions;
using Component.HearingAidSimulation.Tests.App;
using DryIoc;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Exceptions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Tests;

public class FakeHearingSystemTests
{
    private static readonly CancellationToken None = CancellationToken.None;

    [Fact]
    public async Task MakeFakesAvailable_CreatesTablesAndADefaultBinauralFake_AndMakeFakesUnavailableWithdrawsIt()
    {
        using var app = new TestApp();
        var repository = app.Container.Resolve<IFakeHearingSystemRepository>();

        await repository.MakeFakesAvailable(None);

        var published = Assert.Single(FakeHearingSystems.FakeBleHearingSystems);
        Assert.Equal(-1, published.Id);
        Assert.True(published.HasLeft && published.HasRight);
        Assert.Equal("Fake 1 L", published.Name);
        repository.MakeFakesUnavailable();
        Assert.Null(FakeHearingSystems.FakeBleHearingSystems);
    }

    [Fact]
    public async Task MakeFakesAvailable_Again_LoadsTheStoredFakeInsteadOfCreatingAnother()
    {
        using var app = new TestApp();
        var repository = app.Container.Resolve<IFakeHearingSystemRepository>();
        await repository.MakeFakesAvailable(None);
        var guid = FakeHearingSystems.FakeBleHearingSystems.Single().HearingSystem.DiscoveryInformation().GetGuid(Side.Left);

        await repository.MakeFakesAvailable(None);

        Assert.Equal(guid, FakeHearingSystems.FakeBleHearingSystems.Single().HearingSystem.DiscoveryInformation().GetGuid(Side.Left));
    }

    [Fact]
    public async Task Discovery_ReportsTheFakesFirst_ThenTheRealDiscoveryWhichFindsNoDevice()
    {
        using var app = new TestApp();
        var fake = await app.MakeFakesAvailableAsync();
        var discovery = app.Container.Resolve<IDiscovery>();
        var results = new List<IDiscoveryResult>();

        await discovery.DiscoverHearingSystemsAsync(results.Add, None);

        Assert.Same(fake, Assert.Single(results).HearingSystem);
        var ids = fake.Sides.ToDictionary(side => side, side => fake.DiscoveryInformation().GetGuid(side));
        Assert.Same(fake, await discovery.GetBondedHearingSystemsAsync(ids, None));
        Assert.True(await discovery.IsAvailableAsync(ids[Side.Right], None));
        Assert.False(await discovery.IsAvailableAsync(Guid.NewGuid(), None));
    }

    [Fact]
    public async Task FakeFeatures_ReadAndWriteTheirRowsPerSide()
    {
        using var app = new TestApp();
        var fake = await app.MakeFakesAvailableAsync();

        var volume = fake.GetExtension<IVolumeExtension>();
        await volume.WriteAsync(new UniversalVolume(3, 20), None, ReceiverSide.Left);
        Assert.Equal(3, (await volume.GetAsync(Side.Left)).SliderValue);
        Assert.Equal(8, (await volume.GetAsync(Side.Right)).SliderValue);

        var battery = (FakeBatteryExtension)fake.GetExtension<IBatteryExtension>();
        var batteryChanges = new List<BatteryLevelChangedArgs>();
        battery.BatteryLevelChanged += (_, args) => batteryChanges.Add(args);
        await battery.SetBatteryPercentage(ReceiverSide.Right, 15);
        Assert.Equal((Side.Right, 15), (Assert.Single(batteryChanges).Side, batteryChanges[0].LevelInPercent));
        Assert.Equal(15, (await battery.GetBatteryLevelAsync(Side.Right, None)).Percentage);
        Assert.Equal(80, (await battery.GetBatteryLevelAsync(Side.Left, None)).Percentage);

        var deviceState = (FakeDeviceStateExtension)fake.GetExtension<IDeviceStateExtension>();
        deviceState.SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Disconnected);
        Assert.Equal(ConnectionStatus.Disconnected, deviceState.GetConnectionStatus(Side.Left));
        Assert.Equal(ConnectionStatus.Connected, deviceState.GetConnectionStatus(Side.Right));

        var deviceName = fake.GetExtension<IDeviceNameExtension>();
        await deviceName.WriteAsync("Anna", None, ReceiverSide.Right);
        Assert.Equal(("Fake hearing aid", "Anna"), (await deviceName.GetAsync(Side.Left, None), await deviceName.GetAsync(Side.Right, None)));

        Assert.Equal(new Version(1, 0, 0), await fake.GetExtension<IFirmwareVersionExtension>().GetAsync(Side.Left));

        var maskMode = fake.GetExtension<IMaskModeExtension>();
        await maskMode.WriteAsync((MaskMode)1, None, ReceiverSide.Right);
        Assert.Equal(((MaskMode)0, (MaskMode)1), (await maskMode.GetAsync(Side.Left), await maskMode.GetAsync(Side.Right)));

        var tinnitus = fake.GetExtension<ITinnitusExtension>();
        await tinnitus.WriteAsync(new UniversalVolume(2, 10), None, ReceiverSide.Left);
        Assert.Equal((int?)10, (await tinnitus.GetAsync(Side.Left)).Percentage);

        var cros = fake.GetExtension<ICrosVolumeExtension>();
        await cros.WriteAsync(new UniversalVolume(5, 30), None, ReceiverSide.Right);
        Assert.Equal(((int?)8, (int?)5), ((await cros.GetAsync(Side.Left)).SliderValue, (await cros.GetAsync(Side.Right)).SliderValue));
    }

    [Fact]
    public async Task Extensions_AreKeptPerHearingSystem_SoAWriteReachesTheSubscriberOfAnEarlierRead()
    {
        using var app = new TestApp();
        var fake = await app.MakeFakesAvailableAsync();
        var changes = new List<VolumeChangedArgs>();
        fake.GetExtension<IVolumeExtension>().Changed += (_, args) => changes.Add(args);

        await fake.GetExtension<IVolumeExtension>().WriteAsync(new UniversalVolume(4, 25), None, ReceiverSide.Both);

        Assert.Equal(new[] { Side.Left, Side.Right }, changes.Select(change => change.Side));
        Assert.Equal(4, (await fake.GetExtension<IVolumeExtension>().GetAsync(Side.Right)).SliderValue);
    }

    [Fact]
    public async Task Reading_AnInvalidSide_Throws()
    {
        using var app = new TestApp();
        var fake = await app.MakeFakesAvailableAsync();

        await Assert.ThrowsAsync<InvalidSideException>(() => fake.GetExtension<IVolumeExtension>().GetAsync(Side.Invalid).AsTask());
    }

    [Fact]
    public async Task ProgramDependentFeature_IsSupportedOnlyInAProgramLabelledForAllPrograms()
    {
        using var app = new TestApp();
        var fake = await app.MakeFakesAvailableAsync();

        var maskMode = fake.GetExtension<IMaskModeExtension>();
        var tinnitus = fake.GetExtension<ITinnitusExtension>();

        Assert.True(await maskMode.IsSupportedAsync(Side.Left, ProgramId.Universal, None));
        Assert.False(await maskMode.IsSupportedAsync(Side.Left, ProgramId.Current, None));
        Assert.False(await tinnitus.IsSupportedAsync(Side.Left, ProgramId.Universal, None));
    }
}
