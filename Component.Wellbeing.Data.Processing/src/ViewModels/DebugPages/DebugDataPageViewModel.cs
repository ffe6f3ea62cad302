/*
 * A debug page view model that shows the fetch time of the oldest stored package and can seed the
 * repository with sample packages. Both actions are async commands built in the constructor.
 * Initialize runs the check so the label is filled when the page opens, and adding data saves the
 * samples and then re-runs the check, so the bound OldestPackageDate is refreshed through
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Component.Wellbeing.Data.Processing.Services;
using Component.Contracts.Commands;
using System.Linq;
using Component.Command;
using Component.Wellbeing.Contracts.Models;

namespace Component.Wellbeing.Data.Processing.ViewModels.DebugPages;

public class DebugDataPageViewModel : INotifyPropertyChanged
{
    private readonly IFitbitPackageRepository _fitbitPackageRepository;

    private string _oldestPackageDate;

    public string OldestPackageDate
    {
        get => _oldestPackageDate;
        set
        {
            _oldestPackageDate = value;
            // Raises the event on every set, even when the value is unchanged.
            OnPropertyChanged();
        }
    }

    public IAsyncCommand AddOldDataCommand { get; private set; }
    public IAsyncCommand CheckOldestFitbitFetchDateCommand { get; private set; }

    public DebugDataPageViewModel(IFitbitPackageRepository fitbitPackageRepository)
    {
        _fitbitPackageRepository = fitbitPackageRepository;

        AddOldDataCommand = new AsyncCommand(async _ =>
        {

            await AddDebugData();
        });

        CheckOldestFitbitFetchDateCommand = new AsyncCommand(async _ =>
        {

            await CheckOldestFitbitFetchDate();
        });
    }

    public void Initialize()
    {
        // Both command lambdas ignore their parameter, so null is enough here.
        CheckOldestFitbitFetchDateCommand.Execute(null);
    }

    public async Task CheckOldestFitbitFetchDate()
    {
        var packages = await _fitbitPackageRepository.GetAll(TimeZoneInfo.Local);
        // Ascending order puts the earliest FetchTime first; an empty repository gives null, which
        // the next line turns into the fallback text.
        var package = packages.OrderBy(f => f.FetchTime).FirstOrDefault();
        // ToString uses the current culture's date format.
        OldestPackageDate = package?.FetchTime.ToString() ?? "No Fitbit Data";
    }

    public async Task AddDebugData()
    {
        var debugData = new List<FitbitPackage>()
        {
            new FitbitPackage()
            {
                // One year and 20 days back; the next sample is one year and 30 days back, so that
                // one becomes the oldest shown. New Guids make each run add four distinct records.
                FetchTime = DateTime.Now.AddYears(-1).AddDays(-20),
                Guid = Guid.NewGuid().ToString(),
                PackageNumber = 1,
                OperationTimeCounter = 1,
                Order = 5,
            },
            new FitbitPackage()
            {
                FetchTime = DateTime.Now.AddYears(-1).AddDays(-30),
                Guid = Guid.NewGuid().ToString(),
                PackageNumber = 2,
                OperationTimeCounter = 2,
                Order = 5,
            },
            new FitbitPackage()
            {
                FetchTime = DateTime.Now,
                Guid = Guid.NewGuid().ToString(),
                PackageNumber = 3,
                OperationTimeCounter = 3,
                Order = 5,
            },
            new FitbitPackage()
            {
                FetchTime = DateTime.Now,
                Guid = Guid.NewGuid().ToString(),
                PackageNumber = 4,
                OperationTimeCounter = 4,
                Order = 5,
            }
        };

        await _fitbitPackageRepository.SaveAll(debugData);
        // Runs after the save so the new samples are included in the oldest-date check.
        await CheckOldestFitbitFetchDate();
    }

    #region NotifyPropertyChanged

    public event PropertyChangedEventHandler? PropertyChanged;
    /// <summary>
    /// CallerMemberName fills in the calling property's name, so the setter raises the event for
    /// OldestPackageDate.
    /// </summary>
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    #endregion
}
