/*
 * Persists FitbitPackage batches, reads all of them or the latest one for a time zone, purges
 * older entries, and signals new packages through an event.
 */
using Component.Wellbeing.Contracts.Models;

namespace Component.Wellbeing.Data.Processing.Services;

public interface IFitbitPackageRepository
{
    event EventHandler NewFitbitPackageReceived;

    Task SaveAll(IEnumerable<FitbitPackage> fitbitPackages);
    Task<IEnumerable<FitbitPackage>> GetAll(TimeZoneInfo deviceTimeZone, DateTime? fromDateTime = null);
    Task<FitbitPackage> GetLastPackage(TimeZoneInfo timeZoneInfo);
    Task PurgeDataBefore(DateTime? fromDateTime);
}
