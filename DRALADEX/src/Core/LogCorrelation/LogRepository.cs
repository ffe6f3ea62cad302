using DRALADEX.Core.Services.DBManager.FoundationDB.LoggingDB;
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core.LogCorrelation;

/// <summary>
/// The entries of the app's log (the SDK log's storage).
/// </summary>
public class LogRepository : ILogRepository
{
    /// <inheritdoc />
    public void ClearOldEntries(int days)
    {
        Log.Instance.Clear(days);
    }
}
