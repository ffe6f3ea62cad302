using System.Collections.Generic;
using System.Linq;

namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// Current and historic activity records as calculated from the stored packages.
/// </summary>
public class WellbeingData
{
    private readonly List<ActualActivity> _actualActivities;
    private readonly List<HistoricActivity> _historicActivities;

    public WellbeingData(IEnumerable<ActualActivity> actualActivities, IEnumerable<HistoricActivity> historicActivities)
    {
        _actualActivities = actualActivities.ToList();
        _historicActivities = historicActivities.ToList();
    }

    /// <summary>
    /// The current record of the activity, or null when none was calculated.
    /// </summary>
    public ActivityRecord ForActualPeriod(ActualPeriod actualPeriod, Activity activity) =>
        _actualActivities.FirstOrDefault(a => a.ActualPeriod == actualPeriod && a.Activity == activity)?.ActivityRecord;

    /// <summary>
    /// The records of the history view for the activity, oldest first.
    /// </summary>
    public ICollection<ActivityRecord> ForHistoricPeriod(HistoricPeriod historicPeriod, Activity activity) =>
        _historicActivities
            .Where(a => a.HistoricPeriod == historicPeriod && a.Activity == activity)
            .Select(a => a.ActivityRecord)
            .OrderBy(r => r.PeriodStart)
            .ToList();
}
