using Microsoft.Extensions.Logging;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// FoundationLogProvider of the app.
/// </summary>
public class FoundationLogProvider
{
}
