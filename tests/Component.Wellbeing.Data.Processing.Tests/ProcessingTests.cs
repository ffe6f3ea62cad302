using System.IO.Compression;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;
using Component.Wellbeing.Contracts.Services;
using Component.Wellbeing.Data.Processing.Models;
using Component.Wellbeing.Data.Processing.Services;
using Component.Wellbeing.Data.Processing.Services.MissingActivityHandling;
using Component.Wellbeing.Data.Processing.ViewModels;
using Component.Wellbeing.Data.Processing.ViewModels.DebugPages;
using Microsoft.Extensions.DependencyInjection;
using WellbeingKeys = Component.Wellbeing.Contracts.ConfigurationKeys;

namespace Component.Wellbeing.Data.Processing.Tests;

public class ProcessingTests
{
    private static DateTime Today => DateTime.Now.Date;

    [Fact]
    public async Task Configure_PurgesPackagesFetchedMoreThanAYearAgo()
    {
        using var app = new TestApp();
        var repository = app.Get<IFitbitPackageRepository>();
        await repository.SaveAll([Packages.At(DateTime.Now.AddYears(-2), 2, otc: 1), Packages.At(Today.AddHours(8), 2, otc: 2)]);

        Startup.Configure(app.Services);

        await Packages.Eventually(async () => (await repository.GetAll(TimeZoneInfo.Local)).Count() == 1);
        Assert.Equal(2, (await repository.GetAll(TimeZoneInfo.Local)).Single().OperationTimeCounter);
    }

    [Fact]
    public async Task StoredPackages_AreCalculatedIntoTodaysValuesAndHistory_AndAnnounced()
    {
        using var app = new TestApp();
        var rawData = app.Get<RawDataViewModel>();
        var received = new TaskCompletionSource<WellbeingData>();
        app.Get<IWellbeingDataService>().NewDataReceived += (_, e) => received.TrySetResult(e.WellbeingData);

        await app.Get<IFitbitPackageRepository>().SaveAll(
            Packages.Packet(Today.AddHours(8), 4, 100, 10).Concat(Packages.Packet(Today.AddHours(9), 5, 115, 11)));

        var data = await received.Task.WaitAsync(TimeSpan.FromSeconds(10));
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
        Assert.Equal(5, rawData.Activities.Count);
    }

    [Fact]
    public async Task SocialActivity_NeedsFourScoredMinutes_AndAQuietMinuteScoresNothing()
    {
        using var app = new TestApp();
        var quiet = Packages.At(Today.AddHours(10), 2, otc: 2);
        quiet.LevelMean = 55;
        await app.Get<IFitbitPackageRepository>().SaveAll(Packages.Packet(Today.AddHours(8), 2, 0, 1).Take(3).Append(quiet));

        var social = (await app.Get<IActivityCalculator>().CalculateWellbeingData()).ForActualPeriod(ActualPeriod.Today, Activity.Social);

        Assert.Equal((8, 4), (social.LevelRaw, social.Level));
        await app.Get<IFitbitPackageRepository>().PurgeDataBefore(DateTime.MaxValue);
        await app.Get<IFitbitPackageRepository>().SaveAll(Packages.Packet(Today.AddHours(8), 2, 0, 1).Take(3));
        Assert.Null((await app.Get<IActivityCalculator>().CalculateWellbeingData()).ForActualPeriod(ActualPeriod.Today, Activity.Social).LevelRaw);
    }

    [Fact]
    public async Task Repository_SkipsPacketsAlreadyStored_AndDropsDuplicateRowsOnRead()
    {
        using var app = new TestApp();
        var repository = app.Get<IFitbitPackageRepository>();
        var saved = 0;
        repository.NewFitbitPackageReceived += (_, _) => saved++;
        await repository.SaveAll(Packages.Packet(Today.AddHours(8), 2, 0, 5));

        await repository.SaveAll(Packages.Packet(Today.AddHours(8), 2, 0, 5));
        app.Get<SQLite.SQLiteConnection>().Insert(Packages.At(Today.AddHours(8), 2, 0, 5, 5, 1));

        Assert.Equal(1, saved);
        Assert.Equal(15, (await repository.GetAll(TimeZoneInfo.Local)).Count());
        Assert.Equal(15, app.Get<SQLite.SQLiteConnection>().Table<FitbitPackage>().Count());
        Assert.Equal(Today.AddHours(8).AddMinutes(14), (await repository.GetLastPackage(TimeZoneInfo.Local)).EstimatedTimestampMax);
    }

    [Fact]
    public async Task MissingActivity_IsWhatTheTotalsLackBeyondFifteenMinutes_AndIsSpreadAsArtificialMinutes()
    {
        using var app = new TestApp();
        await app.Configuration.SetConfiguration(WellbeingKeys.TotalLongTermActivity, new LongTermActivity { Motionless = 100, MoreActive = 50 });
        await app.Configuration.SetConfiguration(WellbeingKeys.CatchedUpLongTermActivity, new LongTermActivity { Motionless = 40 });
        await app.Configuration.SetConfiguration(ConfigurationKeys.LastKnownStepCount, 1000u);
        var info = new AggregatedActivityInfo { MinStepCount = 1200, MinOtc = 7, OldestPacketGuid = "packet" };
        foreach (var mobilityClass in Enum.GetValues<MobilityClass>())
        {
            info.KnownMobility[mobilityClass] = mobilityClass == MobilityClass.Motionless ? 10 : mobilityClass == MobilityClass.MoreActive ? 5 : 0;
        }

        var missing = await app.Get<IMissingActivityCalculator>().CalculateMissingActivity(info);
        missing.MissedPeriodStart = Today;
        missing.MissedPeriodEnd = Today.AddHours(2);
        var packages = app.Get<IMissingActivityDistributor>().GetDistributedPackages(missing, info).ToList();

        Assert.Equal((35u, 30u, 65u, 200u), (missing.MissedActivity.Motionless, missing.MissedActivity.MoreActive, missing.MissedActivity.WearingTime, missing.MissedActivity.Steps));
        Assert.Same(missing, await app.Configuration.GetConfiguration(WellbeingKeys.MissingLongTermActivity));
        Assert.Equal(65, packages.Count);
        Assert.Equal(30, packages.Count(p => p.MobilityClass == 4));
        Assert.All(packages, p => Assert.True(p.Artificial && p.Estimated && p.OperationTimeCounter == 7));
        Assert.Equal((Today.AddMinutes(55), Today.AddMinutes(119), 1200u), (packages[0].EstimatedTimestampMin, packages[^1].EstimatedTimestampMin, packages[^1].StepCounter));
    }

    [Fact]
    public async Task MissingActivity_WithNothingLost_StoresNothing()
    {
        using var app = new TestApp();
        await app.Configuration.SetConfiguration(WellbeingKeys.TotalLongTermActivity, new LongTermActivity { Motionless = 15 });
        var info = new AggregatedActivityInfo();
        foreach (var mobilityClass in Enum.GetValues<MobilityClass>())
        {
            info.KnownMobility[mobilityClass] = 0;
        }

        var missing = await app.Get<IMissingActivityCalculator>().CalculateMissingActivity(info);

        Assert.Equal(0u, missing.MissedActivity.WearingTime);
        Assert.False(await app.Configuration.ContainsConfiguration(WellbeingKeys.MissingLongTermActivity));
        Assert.Empty(app.Get<IMissingActivityDistributor>().GetDistributedPackages(missing, info));
    }

    [Fact]
    public async Task ExportDbToCsv_ZipsActualHistoricAndPackageCsvFiles()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        using var app = new TestApp();
        await app.Get<IFitbitPackageRepository>().SaveAll(Packages.Packet(Today.AddHours(8), 4, 0, 1));
        var viewModel = app.Get<FitbitPackageViewModel>();

        await viewModel.ExportDbToCsvCommand.ExecuteAsync(null);

        using var archive = ZipFile.OpenRead(Path.Combine(folder, "WellbeingData.zip"));
        Assert.Equal(new[] { "ActualActivities.csv", "HistoricActivities.csv", "FitbitPackages.csv" }, archive.Entries.Select(e => e.Name));
        var packagesCsv = File.ReadAllLines(Path.Combine(folder, "FitbitPackages.csv"));
        Assert.Equal(16, packagesCsv.Length);
        Assert.StartsWith("Guid,PacketGuid,Order", packagesCsv[0]);
        Assert.Contains("PeriodStart,PeriodEnd,Duration", File.ReadAllLines(Path.Combine(folder, "HistoricActivities.csv"))[0]);
    }

    [Fact]
    public async Task NewPackages_StoreTheDaysSinceThePreviousSync()
    {
        using var app = new TestApp();
        await app.Configuration.SetConfiguration(WellbeingKeys.LatestFitPackageReceived, DateTime.Now.AddDays(-3));
        app.Get<SyncTimeTrigger>();

        await app.Get<IFitbitPackageRepository>().SaveAll([Packages.At(Today.AddHours(8), 2)]);

        await Packages.Eventually(async () => await app.Configuration.GetConfiguration(WellbeingKeys.ElapsedDaysSincePreviousSync) > 2.99);
        Assert.True(await app.Configuration.GetConfiguration(WellbeingKeys.ElapsedDaysSincePreviousSync) < 3.01);
    }

    [Fact]
    public async Task DebugPages_ShowAndSaveTheValuesTheReadoutStores()
    {
        using var app = new TestApp();
        var readoutTime = new DateTime(2025, 3, 4, 14, 30, 0);
        app.Configuration.Values["DeviceInteraction.LatestFitPacketReceived"] = readoutTime;
        app.Configuration.Values["Wellbeing.TotalLongTermActivity"] = new LongTermActivity { Sports = 12 };
        var syncReminder = new SyncReminderDebugPageViewModel(app.Configuration, new RecordingNavigationService());
        var longTerm = app.Get<LongTermActivityDebugPageViewModel>();

        await syncReminder.Initialize();
        await longTerm.Initialize();
        syncReminder.MissedOperationTimeHours = 2.5;
        await syncReminder.SaveCommand.ExecuteAsync(null);

        Assert.Equal((readoutTime.Date, readoutTime.TimeOfDay), (syncReminder.LatestFitPacketReceived, syncReminder.LatestFitPacketReceivedTimeSpan));
        Assert.Equal((12u, 0u), (longTerm.TotalLongTermActivity.Sports, longTerm.CatchedUpLongTermActivity.Sports));
        Assert.Equal(2.5, app.Configuration.Values["Wellbeing.MissedOperationTimeHours"]);
    }

    private sealed class RecordingNavigationService : INavigationService
    {
        public Task NavigateAsync(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
        public Task GoBackAsync() => Task.CompletedTask;
        public Task<bool> IsPageOnNavigationStack(string viewPath) => Task.FromResult(false);
        public Task GoBackToPageAsync(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
        public Task SetRootView(string viewPath, INavigationParameters parameters = null) => Task.CompletedTask;
        public Task PopToRootAsync() => Task.CompletedTask;
    }
}
