using Component.Contracts;

namespace Component.Wellbeing.Data.Processing.Services;

/// <summary>
/// Measures the time between syncs in days, against the provider's current time.
/// </summary>
public class SyncTimeSpanCalculator : ISyncTimeSpanCalculator
{
    private readonly IDateTimeProvider _dateTimeProvider;

    public SyncTimeSpanCalculator(IDateTimeProvider dateTimeProvider)
    {
        _dateTimeProvider = dateTimeProvider;
    }

    public double GetElapsedDaysSincePreviousSync(DateTime previousSync)
    {
        return previousSync == default ? 0 : (_dateTimeProvider.Now - previousSync).TotalDays;
    }
}
