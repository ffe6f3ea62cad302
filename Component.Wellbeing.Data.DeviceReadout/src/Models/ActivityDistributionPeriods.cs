/*
 * Holds an immutable pair of time periods for recorded and for missing activity.
 * ActivityDistributionTimeProvider builds it so that the missing period runs from the window start
 * to a shared boundary and the recorded period runs from there to the window end.
 */
namespace Component.Wellbeing.Data.DeviceReadout.Models;

public class ActivityDistributionPeriods
{
    public TimePeriod RecordedActivityDistributionTimePeriod { get; }
    public TimePeriod MissingActivityDistributionTimePeriod { get; }

    public ActivityDistributionPeriods(TimePeriod recordedActivityDistributionTimePeriod,
                                       TimePeriod missingActivityDistributionTimePeriod)
    {
        RecordedActivityDistributionTimePeriod = recordedActivityDistributionTimePeriod;
        MissingActivityDistributionTimePeriod = missingActivityDistributionTimePeriod;
    }
}
