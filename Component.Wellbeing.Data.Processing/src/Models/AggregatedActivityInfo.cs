/*
 * Carries known activity into missing-activity handling: per-mobility-class counts, step and
 * operation-time-counter bounds, the oldest packet guid and the earliest fetch time.
 */
using Component.Wellbeing.Contracts.Models;

namespace Component.Wellbeing.Data.Processing.Models;

public class AggregatedActivityInfo
{
    public AggregatedActivityInfo()
    {
        // Starts empty, so callers must add every class that MissingActivityCalculator looks up.
        KnownMobility = new Dictionary<MobilityClass, int>();
    }

    public Dictionary<MobilityClass, int> KnownMobility { get; }
    public uint MinStepCount { get; set; }
    public uint MaxStepCount { get; set; }
    public int MinOtc { get; set; }
    public int MaxOtc { get; set; }
    public string OldestPacketGuid { get; set; }
    public DateTime EarliestFetchTime { get; set; }
}
