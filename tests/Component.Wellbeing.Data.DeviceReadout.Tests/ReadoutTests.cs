using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Abstraction;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;
using Component.Wellbeing.Contracts.Services;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.DeviceReadout.Services;
using Component.Wellbeing.Data.Processing.Services;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using WellbeingKeys = Component.Wellbeing.Contracts.ConfigurationKeys;

namespace Component.Wellbeing.Data.DeviceReadout.Tests;

/// <summary>
/// The wellbeing readout of the started app from its connected fake hearing aids, which are given
/// the data logging that the simulation lacks; each test takes it away again and resets what the
/// readout stored.
/// </summary>
[Collection(nameof(StartedApp))]
public class ReadoutTests(StartedApp app) : IAsyncLifetime
{
    private readonly FakeWellbeingExtension _wellbeing = new();

    private static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static IConfigurationService Configuration => Resolve<IConfigurationService>();

    private static IFakeBleHearingSystem Fake => (IFakeBleHearingSystem)Resolve<IBleHearingSystemProvider>().BleHearingSystem;

    public async Task InitializeAsync()
    {
        await app.WaitForPageAsync<HomePage>();
        Fake.AddExtension<IWellbeingExtension, FakeWellbeingExtension>(_wellbeing);
    }

    public async Task DisposeAsync()
    {
        await Configuration.SetConfiguration(WellbeingKeys.IsWellbeingActive, false);
        Fake.RemoveExtension<IWellbeingExtension>();
        await Resolve<IFitDataStoreService>().ResetReadoutMetrics();
        await Configuration.DeleteConfiguration(ConfigurationKeys.LatestSerialNumber);
        await Configuration.DeleteConfiguration(Processing.ConfigurationKeys.LastKnownStepCount);
        await Resolve<IFitbitPackageRepository>().PurgeDataBefore(DateTime.MaxValue);
    }

    [Fact]
    public async Task SwitchingWellbeingOn_StoresABaseline_ThenTheNextSwitchOnReadsTheNewPacketsIntoTheDatabase()
    {
        var initialReadouts = new List<bool>();
        EventHandler<InitialReadoutCompleteEventArgs> onInitialReadout = (_, e) => initialReadouts.Add(e.IsComplete);
        Resolve<IFitDataService>().InitialReadoutComplete += onInitialReadout;
        try
        {
            await Configuration.SetConfiguration(WellbeingKeys.IsWellbeingActive, true);
            await StartedApp.WaitAsync(() => Task.FromResult(initialReadouts.Count == 2));
        }
        finally
        {
            Resolve<IFitDataService>().InitialReadoutComplete -= onInitialReadout;
        }

        _wellbeing.Log(1, 4, 10);
        _wellbeing.Log(2, 5, 25);
        await Configuration.SetConfiguration(WellbeingKeys.IsWellbeingActive, false);
        await Configuration.SetConfiguration(WellbeingKeys.IsWellbeingActive, true);

        var repository = Resolve<IFitbitPackageRepository>();
        await StartedApp.WaitAsync(async () => (await repository.GetAll(TimeZoneInfo.Local)).Count() == 30);
        var packages = (await repository.GetAll(TimeZoneInfo.Local)).ToList();
        var serial = Fake.DiscoveryInformation().GetSerialNumber(Side.Left);
        var firmware = (await Fake.FirmwareVersion().GetAsync(Side.Left)).ToString();
        var appVersion = Resolve<IApplicationVersionService>().CurrentVersion.ToString();
        Assert.Equal(new[] { false, true }, initialReadouts);
        Assert.All(packages, p => Assert.True(p.HearingAidSerialNumber == serial && p.HearingAidFirmwareVersion == firmware && p.AppVersion == appVersion));
        Assert.Equal((15, 15), (packages.Count(p => p.MobilityClass == 4), packages.Count(p => p.MobilityClass == 5)));
        await StartedApp.WaitAsync(async () => await Configuration.GetConfiguration(ConfigurationKeys.LatestFitPacketOperationTime) == 102);
        Assert.Equal(25u, (await Configuration.GetConfiguration(WellbeingKeys.CatchedUpLongTermActivity)).Relaxing);
        Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(_wellbeing.ResetTimeStamp).UtcDateTime, await Configuration.GetConfiguration(ConfigurationKeys.LatestDataLoggingReset));
        Assert.Equal(40u, (await Configuration.GetConfiguration(WellbeingKeys.TotalLongTermActivity)).Relaxing);
    }

    [Fact]
    public async Task DataLoggingReset_IsDetectedWhenTheHearingAidsResetTimeDiffersFromTheStoredOne()
    {
        await Configuration.SetConfiguration(WellbeingKeys.TotalLongTermActivity, new LongTermActivity { Sports = 100, Steps = 9 });
        var handler = Resolve<IDataLoggingChangesHandler>();

        var first = await handler.CheckForLongTermActivityReset();
        await handler.ResetLongTermHandlingConfigs(first);
        var unchanged = await handler.CheckForLongTermActivityReset();
        _wellbeing.ResetTimeStamp += 3600;
        var reset = await handler.CheckForLongTermActivityReset();

        Assert.True(first.ShouldResetLongTermHandlingConfigs);
        Assert.Equal((85u, 9u), (first.CatchedUpLongTermActivity.Sports, first.CatchedUpLongTermActivity.Steps));
        Assert.False(unchanged.ShouldResetLongTermHandlingConfigs);
        Assert.True(unchanged.IsResetCheckSuccessful);
        Assert.True(reset.ShouldResetLongTermHandlingConfigs);
        Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(_wellbeing.ResetTimeStamp).UtcDateTime, reset.LatestDataLoggingReset);
    }
}
