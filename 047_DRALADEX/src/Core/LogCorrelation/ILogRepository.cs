namespace DRALADEX.Core.LogCorrelation;

/// <summary>
/// The log entries the app keeps.
/// </summary>
public interface ILogRepository
{
    /// <summary>
    /// Deletes the entries older than the given number of days.
    /// </summary>
    void ClearOldEntries(int days);
}
