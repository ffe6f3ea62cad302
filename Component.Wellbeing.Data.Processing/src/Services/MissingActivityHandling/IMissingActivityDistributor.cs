/*
 * Contract for turning a MissingActivity and aggregated info into synthetic FitbitPackages,
 * implemented by MissingActivityDistributor.
 */
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Models;

namespace Component.Wellbeing.Data.Processing.Services.MissingActivityHandling;

public interface IMissingActivityDistributor
{
    IEnumerable<FitbitPackage> GetDistributedPackages(MissingActivity missingActivity, AggregatedActivityInfo aggregatedActivityInfo);
}
