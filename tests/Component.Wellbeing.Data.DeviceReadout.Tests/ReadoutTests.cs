using Component.Contracts;
using Component.Contracts.Models;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;
using Component.Wellbeing.Contracts.Services;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.Processing.Services;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using WellbeingKeys = Component.Wellbeing.Contracts.ConfigurationKeys;

namespace Component.Wellbeing.Data.DeviceReadout.Tests;

public class ReadoutTests
{
    [Fact]
    public async Task SwitchingWellbeingOn_StoresABaseline_ThenTheNextConnectReadsTheNewPacketsIntoTheDatabase()
    {
        using var app = new TestApp();
        Startup.Configure(app.Container);
        var initialReadouts = new List<bool>();
        app.Get<IFitDataService>().InitialReadoutComplete += (_, e) => initialReadouts.Add(e.IsComplete);
        await app.ConnectFakeAsync();

        await app.Configuration.SetConfiguration(WellbeingKeys.IsWellbeingActive, true);
        await TestApp.Eventually(() => Task.FromResult(initialReadouts.Count == 2));
        app.Wellbeing.Log(1, 4, 10);
        app.Wellbeing.Log(2, 5, 25);
        await app.ConnectFakeAsync();

        var repository = app.Get<IFitbitPackageRepository>();
        await TestApp.Eventually(async () => (await repository.GetAll(TimeZoneInfo.Local)).Count() == 30);
        var packages = (await repository.GetAll(TimeZoneInfo.Local)).ToList();
        var serial = app.BleHearingSystem.DiscoveryInformation().GetSerialNumber(RENBEVIA.Foundation.Shared.Abstractions.Models.Side.Left);
        Assert.Equal(new[] { false, true }, initialReadouts);
        Assert.All(packages, p => Assert.True(p.HearingAidSerialNumber == serial && p.HearingAidFirmwareVersion == "1.0.0" && p.AppVersion == "2.5"));
        Assert.Equal((15, 15), (packages.Count(p => p.MobilityClass == 4), packages.Count(p => p.MobilityClass == 5)));
        await TestApp.Eventually(async () => await app.Configuration.GetConfiguration(ConfigurationKeys.LatestFitPacketOperationTime) == 102);
        Assert.Equal(new[] { "WellbeingReadout" }, app.TrackedEvents);
        Assert.Equal(25u, (await app.Configuration.GetConfiguration(WellbeingKeys.CatchedUpLongTermActivity)).Relaxing);
        Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(app.Wellbeing.ResetTimeStamp).UtcDateTime, await app.Configuration.GetConfiguration(ConfigurationKeys.LatestDataLoggingReset));
        Assert.Equal(40u, (await app.Configuration.GetConfiguration(WellbeingKeys.TotalLongTermActivity)).Relaxing);
    }

    [Fact]
    public async Task Connecting_WhileWellbeingIsOff_ReadsNothing_ButRefreshesTheOwnVoiceFeature()
    {
        using var app = new TestApp();
        Startup.Configure(app.Container);
        var feature = await app.Get<IHearingSystemFeatureService>().GetHearingSystemFeature("OvdTrainingHearingSystemFeature");

        await app.ConnectFakeAsync();

        await TestApp.Eventually(() => Task.FromResult(feature.Status == FeatureStatus.Valid));
        Assert.Equal(FeatureStatus.Enabled, await app.Configuration.GetConfiguration(WellbeingKeys.OVPFeatureStatus));
        Assert.False(await app.Configuration.ContainsConfiguration(ConfigurationKeys.LatestFitPacketOperationTime));
    }

    [Fact]
    public async Task DataLoggingReset_IsDetectedWhenTheHearingAidsResetTimeDiffersFromTheStoredOne()
    {
        using var app = new TestApp();
        await app.ConnectFakeAsync();
        await app.Configuration.SetConfiguration(WellbeingKeys.TotalLongTermActivity, new LongTermActivity { Sports = 100, Steps = 9 });
        var handler = app.Get<IDataLoggingChangesHandler>();

        var first = await handler.CheckForLongTermActivityReset();
        await handler.ResetLongTermHandlingConfigs(first);
        var unchanged = await handler.CheckForLongTermActivityReset();
        app.Wellbeing.ResetTimeStamp += 3600;
        var reset = await handler.CheckForLongTermActivityReset();

        Assert.True(first.ShouldResetLongTermHandlingConfigs);
        Assert.Equal((85u, 9u), (first.CatchedUpLongTermActivity.Sports, first.CatchedUpLongTermActivity.Steps));
        Assert.False(unchanged.ShouldResetLongTermHandlingConfigs);
        Assert.True(unchanged.IsResetCheckSuccessful);
        Assert.True(reset.ShouldResetLongTermHandlingConfigs);
        Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(app.Wellbeing.ResetTimeStamp).UtcDateTime, reset.LatestDataLoggingReset);
    }
}
