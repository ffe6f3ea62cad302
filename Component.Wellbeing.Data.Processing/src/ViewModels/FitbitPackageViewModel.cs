/*
 * Drives a debug page for stored Fitbit packages. Packages are read from the repository, sorted
 * newest first and shown ten at a time as indented JSON. The export command writes actual
 * activities, historic activities and packages to CSV files in the local application data folder
 * and bundles them into one zip archive. The fake-data command stores generated packages and
 * reloads the view. RefreshPackages must run before the view-more command, because the list that
 * DisplayFitbitPackages consumes is assigned only there.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Component.Command;
using Component.Contracts.Commands;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Annotations;
using Component.Wellbeing.Data.Processing.Services;
using Component.Wellbeing.Data.Processing.Utils;
using EventArgs = System.EventArgs;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;


namespace Component.Wellbeing.Data.Processing.ViewModels;

public class FitbitPackageViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Folder that receives the three CSV files and the zip archive.
    /// </summary>
    private readonly static string StoragePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

    private readonly IFitbitPackageRepository _fitbitPackageRepository;
    private readonly IActivityCalculator _activityCalculator;
    private string _fitbitPackages;
    private int _numberOfPackages;
    private long _readoutTime;
    /// <summary>
    /// Packages not yet shown; each display removes the shown ones from the front of the list.
    /// </summary>
    private List<FitbitPackage> _fitbitPackageCollection;

    private const string ActualActivitiesFileName = @"ActualActivities.csv";
    private const string HistoricActivitiesFileName = @"HistoricActivities.csv";
    private const string FitbitPackagesFileName = @"FitbitPackages.csv";
    private const string WellbeingDataArchiveFileName = @"WellbeingData.zip";

    /// <summary>
    /// Raised once the archive has been written and closed.
    /// </summary>
    public event EventHandler DataExportEvent;

    public string FitbitPackages
    {
        get => _fitbitPackages;
        private set
        {
                _fitbitPackages = value;
                OnPropertyChanged(nameof(FitbitPackages));
        }
    }

    /// <summary>
    /// Number of days of fake data to generate, defaulting to one year.
    /// </summary>
    private int _createFakeDataAmountDays = 365;
    public int CreateFakeDataAmountDays
    {
        get => _createFakeDataAmountDays;
        set
        {
            _createFakeDataAmountDays = value;
            OnPropertyChanged(nameof(CreateFakeDataAmountDays));
        }
    }

    public int NumberOfPackages
    {
        get => _numberOfPackages;
        set
        {
            _numberOfPackages = value;
            OnPropertyChanged(nameof(NumberOfPackages));
        }
    }

    public long ReadoutTime
    {
        get => _readoutTime;
        set
        {
            _readoutTime = value;
            OnPropertyChanged(nameof(ReadoutTime));
        }
    }

    public ICommand ViewMoreCommand { get; set; }
    public IAsyncCommand ExportDbToCsvCommand { get; set; }
    public IAsyncCommand CreateFakeDataCommand { get; set; }


    public FitbitPackageViewModel(IFitbitPackageRepository repository, IActivityCalculator activityCalculator)
    {
        FitbitPackages = string.Empty;

        _fitbitPackageRepository = repository;
        _activityCalculator = activityCalculator;

        ViewMoreCommand = new Command.Command(_ => OnViewMoreCommand());
        ExportDbToCsvCommand = new AsyncCommand(_ => OnExportDbToCsvCommandAsync());
        CreateFakeDataCommand = new AsyncCommand(_ => OnCreateFakeDataCommandAsync());
    }

    /// <summary>
    /// Reloads every package from the repository and shows the first page, restarting paging from
    /// the newest package.
    /// </summary>
    public async Task RefreshPackages()
    {
        _fitbitPackageCollection = await GetFitbitPackages();
        DisplayFitbitPackages();
    }

    /// <summary>
    /// Shows the next page; the displayed text is replaced rather than extended.
    /// </summary>
    private void OnViewMoreCommand()
    {
        DisplayFitbitPackages();
    }

    private async Task OnExportDbToCsvCommandAsync()
    {
        using var csvExport = new WellbeingDataCsvExport();

        var actualActivitiesFile = Path.Combine(StoragePath, ActualActivitiesFileName);
        var historicActivitiesFile = Path.Combine(StoragePath, HistoricActivitiesFileName);
        var fitbitPackagesFile = Path.Combine(StoragePath, FitbitPackagesFileName);

        // The cast requires the injected calculator to be an ActivityCalculator; any other
        // implementation throws InvalidCastException here.
        var calculator = (ActivityCalculator)_activityCalculator;
        // WriteAllText overwrites any file left by an earlier export.
        File.WriteAllText(actualActivitiesFile, csvExport.CreateCsvData(await calculator.ActualActivities()));
        File.WriteAllText(historicActivitiesFile, csvExport.CreateCsvData(await calculator.HistoricActivities()));

        // GetFitbitPackages also updates ReadoutTime and NumberOfPackages as a side effect.
        File.WriteAllText(fitbitPackagesFile, csvExport.CreateCsvData(await GetFitbitPackages()));

        // Update mode opens an existing archive or creates a new one. CreateEntryFromFile adds
        // entries without replacing any, so an existing entry under the same name is deleted
        // first.
        using (var archive = ZipFile.Open(Path.Combine(StoragePath, WellbeingDataArchiveFileName), ZipArchiveMode.Update))
        {
            archive.GetEntry(ActualActivitiesFileName)?.Delete();
            archive.CreateEntryFromFile(actualActivitiesFile, ActualActivitiesFileName);
            archive.GetEntry(HistoricActivitiesFileName)?.Delete();
            archive.CreateEntryFromFile(historicActivitiesFile, HistoricActivitiesFileName);
            archive.GetEntry(FitbitPackagesFileName)?.Delete();
            archive.CreateEntryFromFile(fitbitPackagesFile, FitbitPackagesFileName);
        }

        // Raised after the using block, because the archive's changes are written when it is
        // disposed.
        DataExportEvent?.Invoke(this, EventArgs.Empty);
    }

    private async Task OnCreateFakeDataCommandAsync()
    {
        // The refresh afterwards makes the new packages visible and resets the paging.
        await _fitbitPackageRepository.SaveAll(CreateFakePackages(CreateFakeDataAmountDays));
        await RefreshPackages();
    }

    /// <summary>
    /// Times the repository read, then orders by FetchTime descending, breaking ties by Order
    /// descending.
    /// </summary>
    private async Task<List<FitbitPackage>> GetFitbitPackages()
    {
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        var fitbitPackages = await _fitbitPackageRepository.GetAll(TimeZoneInfo.Local);

        stopwatch.Stop();
        // Measures only the repository call, not the sort that follows.
        ReadoutTime = stopwatch.ElapsedMilliseconds;

        var sortedFitbitPackages = fitbitPackages
            .OrderByDescending(package => package.FetchTime)
            .ThenByDescending(package => package.Order)
            .ToList();

        NumberOfPackages = sortedFitbitPackages.Count;

        return sortedFitbitPackages;
    }
    /// <summary>
    /// Pages through the remaining list: with 25 packages, successive calls show 10, 10 and 5, and
    /// after that an empty list.
    /// </summary>
    private void DisplayFitbitPackages()
    {
        var count = _fitbitPackageCollection.Count;

        if (count > 10)
        {
            // Take is lazy, so the JSON has to be produced before RemoveRange; in the other order
            // the page would show the next ten packages.
            TransformToJson(_fitbitPackageCollection.Take(10));
            _fitbitPackageCollection.RemoveRange(0, 10);
        }
        else
        {
            TransformToJson(_fitbitPackageCollection);
            // With ten or fewer left, everything is shown and the list empties; with zero, an
            // empty JSON array is shown.
            _fitbitPackageCollection.RemoveRange(0, count);
        }
    }

    private void TransformToJson(IEnumerable<FitbitPackage> fitbitPackages)
    {
        FitbitPackages = JsonConvert.SerializeObject(fitbitPackages, Formatting.Indented);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// The start is tomorrow minus the day count, so the last generated day is today: with 365, the
    /// first day is 364 days ago. Zero or a negative count produces no packages.
    /// </summary>
    private static IEnumerable<FitbitPackage> CreateFakePackages(int amountOfDays)
    {
        var fakePackages = new List<FitbitPackage>();

        var startDate = DateTime.Now.Date.AddDays(1) - TimeSpan.FromDays(amountOfDays);
        for (var i = 0; i < amountOfDays; i++)
        {
            fakePackages.AddRange(CreatePackagesForOneDay(startDate.AddDays(i)));
        }

        return fakePackages;
    }

    /// <summary>
    /// 72 packets of 15 minutes from 06:00 cover 06:00 up to midnight, giving 1080 one-minute
    /// packages per day and 394,200 for 365 days.
    /// </summary>
    private static IEnumerable<FitbitPackage> CreatePackagesForOneDay(DateTime startTime)
    {
        var fakePackages = new List<FitbitPackage>();
        startTime = startTime.AddHours(6);

        for (var i = 0; i < 72; i++)
        {
            var packagesStartTime = startTime.AddMinutes(i * 15);
            fakePackages.AddRange(CreatePackagesForOnePacket(packagesStartTime));
        }

        return fakePackages;
    }

    private static IEnumerable<FitbitPackage> CreatePackagesForOnePacket(DateTime startTime)
    {
        // One identifier is shared by the 15 packages of a packet.
        var guid = Guid.NewGuid().ToString();

        var fakePackages = new List<FitbitPackage>();
        for (var i = 0; i < 15; i++)
        {
            // Each package gets an exact minute, so the minimum and maximum timestamps are equal.
            var fakeTime = startTime.AddMinutes(i);
            // Raw values sit at or just above the SocialActivityConfiguration constants;
            // MobilityClass is 4 or 5 and StepCounter is 0 to 5, since Random.Next excludes its
            // upper bound.
            fakePackages.Add(
                new FitbitPackage
                {
                    EstimatedTimestampMin = fakeTime,
                    EstimatedTimestampMax = fakeTime,
                    PacketGuid = guid,

                    Class1Raw = (uint)SocialActivityConfiguration.PCntClaThr,
                    Class2Raw = (uint)(SocialActivityConfiguration.PCntSinThr + 1),
                    LevelMean = SocialActivityConfiguration.PCntLvlLimLo + 1,
                    OwnVoiceRaw = (uint)(SocialActivityConfiguration.PCntOvdThr + 1),
                    MobilityClass = (uint)new Random().Next(4, 6),
                    StepCounter = (uint)new Random().Next(0, 6),
                });
        }

        return fakePackages;
    }
}
