namespace DRALADEX.Core.Services.DBManager.FoundationDB.LoggingDB;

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
