/*
 * Contract for asynchronously deriving a MissingActivity from aggregated known activity,
 * implemented by MissingActivityCalculator.
 */
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Models;

namespace Component.Wellbeing.Data.Processing.Services.MissingActivityHandling;

public interface IMissingActivityCalculator
{
    Task<MissingActivity> CalculateMissingActivity(AggregatedActivityInfo activityInfo);
}
