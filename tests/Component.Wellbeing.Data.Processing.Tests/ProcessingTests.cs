using System.IO.Compression;
using Component.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using Component.Wellbeing.Data.Processing.Models;
using Component.Wellbeing.Data.Processing.Services;
using Component.Wellbeing.Data.Processing.Services.MissingActivityHandling;
using Component.Wellbeing.Data.Processing.ViewModels;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using RENBEVIA.Foundation.Locator.Basic;
using SQLite;
using WellbeingKeys = Component.Wellbeing.Contracts.ConfigurationKeys;

namespace Component.Wellbeing.Data.Processing.Tests;

/// <summary>
/// The wellbeing processing of the started app: its package repository in the app's wellbeing
/// database, its calculators and triggers; each test leaves the database empty and the wellbeing
/// settings it wrote removed.
/// </summary>
[Collection(nameof(StartedApp))]
public class ProcessingTests(StartedApp app) : IAsyncLifetime
{
    private static DateTime Today => DateTime.Now.Date;

    private static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static IConfigurationService Configuration => Resolve<IConfigurationService>();

    private static IFitbitPackageRepository Repository => Resolve<IFitbitPackageRepository>();

    public Task InitializeAsync() => app.WaitForPageAsync<HomePage>();

    public async Task DisposeAsync()
    {
        await Repository.PurgeDataBefore(DateTime.MaxValue);
        await Configuration.DeleteConfiguration(WellbeingKeys.TotalLongTermActivity);
        await Configuration.DeleteConfiguration(WellbeingKeys.CatchedUpLongTermActivity);
        await Configuration.DeleteConfiguration(WellbeingKeys.MissingLongTermActivity);
        await Configuration.DeleteConfiguration(WellbeingKeys.LatestFitPackageReceived);
        await Configuration.DeleteConfiguration(WellbeingKeys.ElapsedDaysSincePreviousSync);
        await Configuration.DeleteConfiguration(ConfigurationKeys.LastKnownStepCount);
    }

    [Fact]
    public async Task PurgeTrigger_RemovesPackagesFetchedMoreThanAYearAgo()
    {
        await Repository.SaveAll([Packages.At(DateTime.Now.AddYears(-2), 2, otc: 1), Packages.At(Today.AddHours(8), 2, otc: 2)]);

        Resolve<IDataLifetimeService>().Initialize();
        Resolve<IPurgeStaleDataTrigger>().ForcePurgeOldData();

        await StartedApp.WaitAsync(async () => (await Repository.GetAll(TimeZoneInfo.Local)).Count() == 1);
        Assert.Equal(2, (await Repository.GetAll(TimeZoneInfo.Local)).Single().OperationTimeCounter);
    }

    [Fact]
    public async Task StoredPackages_AreCalculatedIntoTodaysValuesAndHistory_AndAnnounced()
    {
        var rawData = Resolve<RawDataViewModel>();
        var received = new TaskCompletionSource<WellbeingData>();
        EventHandler<Contracts.Models.WellbeingEventArgs.NewDataReceivedEventArgs> onData = (_, e) => received.TrySetResult(e.WellbeingData);
        Resolve<IWellbeingDataService>().NewDataReceived += onData;
        try
        {
            await Repository.SaveAll(Packages.Packet(Today.AddHours(8), 4, 100, 10).Concat(Packages.Packet(Today.AddHours(9), 5, 115, 11)));

            var data = await received.Task.WaitAsync(TimeSpan.FromSeconds(20));
            Assert.Equal(TimeSpan.FromMinutes(30), data.ForActualPeriod(ActualPeriod.Today, Activity.Wear).Duration);
            Assert.Equal(TimeSpan.FromMinutes(15), data.ForActualPeriod(ActualPeriod.Daily, Activity.Walking).Duration);
            Assert.Equal(TimeSpan.FromMinutes(15), data.ForActualPeriod(ActualPeriod.Day, Activity.Running).Duration);
            Assert.Equal(29u, data.ForActualPeriod(ActualPeriod.Today, Activity.StepCounter).StepCount);
            Assert.Equal((11, 4), (data.ForActualPeriod(ActualPeriod.Today, Activity.Social).LevelRaw, data.ForActualPeriod(ActualPeriod.Today, Activity.Social).Level));
            Assert.Equal(TimeSpan.Zero, data.ForActualPeriod(ActualPeriod.DayBeforeYesterday, Activity.Wear).Duration);

            var week = data.ForHistoricPeriod(HistoricPeriod.LastSevenDays, Activity.HearingActivity);
            Assert.Equal(7, week.Count);
            Assert.Equal(TimeSpan.FromMinutes(30), week.Last().Duration);
            Assert.Equal(new[] { 4, 0, 0 }, data.ForHistoricPeriod(HistoricPeriod.ThreeTimesOfToday, Activity.Social).Select(r => r.Level));
            Assert.Equal(12, data.ForHistoricPeriod(HistoricPeriod.LastTwelveMonths, Activity.Social).Count);
            Assert.Equal(4, data.ForHistoricPeriod(HistoricPeriod.LastFourWeeks, Activity.Steps).Count);
            await StartedApp.WaitAsync(() => Task.FromResult(rawData.Activities.Count == 5));
        }
        finally
        {
            Resolve<IWellbeingDataService>().NewDataReceived -= onData;
        }
    }

    [Fact]
    public async Task SocialActivity_NeedsFourScoredMinutes_AndAQuietMinuteScoresNothing()
    {
        var quiet = Packages.At(Today.AddHours(10), 2, otc: 2);
        quiet.LevelMean = 55;
        await Repository.SaveAll(Packages.Packet(Today.AddHours(8), 2, 0, 1).Take(3).Append(quiet));

        var social = (await Resolve<IActivityCalculator>().CalculateWellbeingData()).ForActualPeriod(ActualPeriod.Today, Activity.Social);

        Assert.Equal((8, 4), (social.LevelRaw, social.Level));
        await Repository.PurgeDataBefore(DateTime.MaxValue);
        await Repository.SaveAll(Packages.Packet(Today.AddHours(8), 2, 0, 1).Take(3));
        Assert.Null((await Resolve<IActivityCalculator>().CalculateWellbeingData()).ForActualPeriod(ActualPeriod.Today, Activity.Social).LevelRaw);
    }

    [Fact]
    public async Task Repository_SkipsPacketsAlreadyStored_AndDropsDuplicateRowsOnRead()
    {
        var saved = 0;
        EventHandler onSaved = (_, _) => saved++;
        Repository.NewFitbitPackageReceived += onSaved;
        try
        {
            await Repository.SaveAll(Packages.Packet(Today.AddHours(8), 2, 0, 5));

            await Repository.SaveAll(Packages.Packet(Today.AddHours(8), 2, 0, 5));
            Resolve<SQLiteConnection>().Insert(Packages.At(Today.AddHours(8), 2, 0, 5, 5, 1));

            Assert.Equal(1, saved);
        }
        finally
        {
            Repository.NewFitbitPackageReceived -= onSaved;
        }

        Assert.Equal(15, (await Repository.GetAll(TimeZoneInfo.Local)).Count());
        Assert.Equal(15, Resolve<SQLiteConnection>().Table<FitbitPackage>().Count());
        Assert.Equal(Today.AddHours(8).AddMinutes(14), (await Repository.GetLastPackage(TimeZoneInfo.Local)).EstimatedTimestampMax);
    }

    [Fact]
    public async Task MissingActivity_IsWhatTheTotalsLackBeyondFifteenMinutes_AndIsSpreadAsArtificialMinutes()
    {
        await Configuration.SetConfiguration(WellbeingKeys.TotalLongTermActivity, new LongTermActivity { Motionless = 100, MoreActive = 50 });
        await Configuration.SetConfiguration(WellbeingKeys.CatchedUpLongTermActivity, new LongTermActivity { Motionless = 40 });
        await Configuration.SetConfiguration(ConfigurationKeys.LastKnownStepCount, 1000u);
        var info = new AggregatedActivityInfo { MinStepCount = 1200, MinOtc = 7, OldestPacketGuid = "packet" };
        foreach (var mobilityClass in Enum.GetValues<MobilityClass>())
        {
            info.KnownMobility[mobilityClass] = mobilityClass == MobilityClass.Motionless ? 10 : mobilityClass == MobilityClass.MoreActive ? 5 : 0;
        }

        var missing = await Resolve<IMissingActivityCalculator>().CalculateMissingActivity(info);
        missing.MissedPeriodStart = Today;
        missing.MissedPeriodEnd = Today.AddHours(2);
        var packages = Resolve<IMissingActivityDistributor>().GetDistributedPackages(missing, info).ToList();

        Assert.Equal((35u, 30u, 65u, 200u), (missing.MissedActivity.Motionless, missing.MissedActivity.MoreActive, missing.MissedActivity.WearingTime, missing.MissedActivity.Steps));
        Assert.Equal(65u, (await Configuration.GetConfiguration(WellbeingKeys.MissingLongTermActivity)).MissedActivity.WearingTime);
        Assert.Equal(65, packages.Count);
        Assert.Equal(30, packages.Count(p => p.MobilityClass == 4));
        Assert.All(packages, p => Assert.True(p.Artificial && p.Estimated && p.OperationTimeCounter == 7));
        Assert.Equal((Today.AddMinutes(55), Today.AddMinutes(119), 1200u), (packages[0].EstimatedTimestampMin, packages[^1].EstimatedTimestampMin, packages[^1].StepCounter));
    }

    [Fact]
    public async Task MissingActivity_WithNothingLost_StoresNothing()
    {
        await Configuration.SetConfiguration(WellbeingKeys.TotalLongTermActivity, new LongTermActivity { Motionless = 15 });
        var info = new AggregatedActivityInfo();
        foreach (var mobilityClass in Enum.GetValues<MobilityClass>())
        {
            info.KnownMobility[mobilityClass] = 0;
        }

        var missing = await Resolve<IMissingActivityCalculator>().CalculateMissingActivity(info);

        Assert.Equal(0u, missing.MissedActivity.WearingTime);
        Assert.False(await Configuration.ContainsConfiguration(WellbeingKeys.MissingLongTermActivity));
        Assert.Empty(Resolve<IMissingActivityDistributor>().GetDistributedPackages(missing, info));
    }

    [Fact]
    public async Task ExportDbToCsv_ZipsActualHistoricAndPackageCsvFiles()
    {
        var folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
        string[] files = ["WellbeingData.zip", "ActualActivities.csv", "HistoricActivities.csv", "FitbitPackages.csv"];
        await Repository.SaveAll(Packages.Packet(Today.AddHours(8), 4, 0, 1));
        try
        {
            await Resolve<FitbitPackageViewModel>().ExportDbToCsvCommand.ExecuteAsync(null);

            using (var archive = ZipFile.OpenRead(Path.Combine(folder, files[0])))
            {
                Assert.Equal(files[1..], archive.Entries.Select(e => e.Name));
            }

            var packagesCsv = File.ReadAllLines(Path.Combine(folder, files[3]));
            Assert.Equal(16, packagesCsv.Length);
            Assert.StartsWith("Guid,PacketGuid,Order", packagesCsv[0]);
            Assert.Contains("PeriodStart,PeriodEnd,Duration", File.ReadAllLines(Path.Combine(folder, files[2]))[0]);
        }
        finally
        {
            foreach (var file in files)
            {
                File.Delete(Path.Combine(folder, file));
            }
        }
    }

    [Fact]
    public async Task NewPackages_StoreTheDaysSinceThePreviousSync()
    {
        await Configuration.SetConfiguration(WellbeingKeys.LatestFitPackageReceived, DateTime.Now.AddDays(-3));
        Resolve<SyncTimeTrigger>();

        await Repository.SaveAll([Packages.At(Today.AddHours(8), 2)]);

        await StartedApp.WaitAsync(async () => await Configuration.GetConfiguration(WellbeingKeys.ElapsedDaysSincePreviousSync) > 2.99);
        Assert.True(await Configuration.GetConfiguration(WellbeingKeys.ElapsedDaysSincePreviousSync) < 3.01);
    }
}
