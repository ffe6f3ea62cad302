/*
 * Keeps a debug view of the latest wellbeing data up to date. On each NewDataReceived event from
 * the wellbeing data service it rebuilds a list of five named period groups, today's actual values
 * followed by four historic periods, and raises PropertyChanged for Activities. Every group
 * carries one list per activity: wear, moderate movement, fast movement, social and step counter.
 * No data is fetched at construction, so Activities stays null until the first event arrives.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Models.WellbeingEventArgs;
using Component.Wellbeing.Contracts.Services;

namespace Component.Wellbeing.Data.Processing.ViewModels;

public class RawDataViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Null until the first data event; replaced as a whole each time, never edited in place.
    /// </summary>
    List<ActivityRecords> _activities;

    /// <summary>
    /// Display names that become the Name of each period group.
    /// </summary>
    private const string Today = "Today";
    private const string ThreeTimesOfToday = "3 times of today";
    private const string LastSevenDays = "Last 7 days";
    private const string LastFourWeeks = "Last 4 weeks";
    private const string LastTwelveMonths = "Last 12 months";

    public event PropertyChangedEventHandler PropertyChanged;

    public List<ActivityRecords> Activities
    {
        get => _activities;
        set
        {
                _activities = value;
                OnPropertyChanged(nameof(Activities));
        }
    }

    public RawDataViewModel(IWellbeingDataService wellbeingDataService)
    {
        // The handler runs on the thread that raises the event, and PropertyChanged is raised from
        // that thread as well.
        wellbeingDataService.NewDataReceived += (o, e) =>
        {
            var data = e.WellbeingData;
            Activities = GetActivities(data);
        };
    }

    /// <summary>
    /// The order is fixed: today first, then the historic periods from shortest to longest.
    /// </summary>
    private static List<ActivityRecords> GetActivities(WellbeingData newReceivedData)
    {
        return new List<ActivityRecords>
        {
            CreateActualActivitiyRecords(newReceivedData, Today, ActualPeriod.Today),

            CreateHistoricActivityRecords(newReceivedData, ThreeTimesOfToday, HistoricPeriod.ThreeTimesOfToday),
            CreateHistoricActivityRecords(newReceivedData, LastSevenDays, HistoricPeriod.LastSevenDays),
            CreateHistoricActivityRecords(newReceivedData, LastFourWeeks, HistoricPeriod.LastFourWeeks),
            CreateHistoricActivityRecords(newReceivedData, LastTwelveMonths, HistoricPeriod.LastTwelveMonths)
        };
    }

    /// <summary>
    /// An actual period yields a single record per activity, so each list here holds exactly one
    /// element.
    /// </summary>
    private static ActivityRecords CreateActualActivitiyRecords(WellbeingData data, string name, ActualPeriod actualPeriod)
    {
        return new ActivityRecords
        {
            Name = name,
            WearingTime = new List<ActivityRecord>
            {
                data.ForActualPeriod(actualPeriod, Activity.Wear)
            },
            ModerateMovement = new List<ActivityRecord>
            {
                data.ForActualPeriod(actualPeriod, Activity.ModerateMovement)
            },
            FastMovement = new List<ActivityRecord>
            {
                data.ForActualPeriod(actualPeriod, Activity.FastMovement)
            },
            Social= new List<ActivityRecord>
            {
                data.ForActualPeriod(actualPeriod, Activity.Social)
            },
            StepCounter = new List<ActivityRecord>
            {
                data.ForActualPeriod(actualPeriod, Activity.StepCounter)
        }
        };
    }

    /// <summary>
    /// A historic period yields a sequence per activity; ToList materializes it once, when the
    /// event is handled.
    /// </summary>
    private static ActivityRecords CreateHistoricActivityRecords(
        WellbeingData data,
        string name,
        HistoricPeriod historicPeriod)
    {
        return new ActivityRecords
        {
            Name = name,
            WearingTime =
                data.ForHistoricPeriod(historicPeriod, Activity.Wear).
                    ToList(),
            ModerateMovement =
                data.ForHistoricPeriod(historicPeriod, Activity.ModerateMovement).
                    ToList(),
            FastMovement =
                data.ForHistoricPeriod(historicPeriod, Activity.FastMovement).
                    ToList(),
            Social = 
                data.ForHistoricPeriod(historicPeriod, Activity.Social).
                    ToList().
                    ToList(),
            StepCounter =
                data.ForHistoricPeriod(historicPeriod, Activity.StepCounter).
                    ToList()
        };
    }


    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// One named period with the record lists for each activity; for actual periods every list has
    /// one entry.
    /// </summary>
    public class ActivityRecords
    {
        public string Name { get; set; }
        public List<ActivityRecord> WearingTime { get; set; }
        public List<ActivityRecord> ModerateMovement { get; set; }
        public List<ActivityRecord> FastMovement { get; set; }
        public List<ActivityRecord> Social { get; set; }
        public List<ActivityRecord> StepCounter { get; set; }
    }
}
