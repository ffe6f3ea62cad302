namespace DRALADEX.Core.Services.DBManager;

/// <summary>
/// DatabaseDumpService of the app.
/// </summary>
public interface IDatabaseDumpService
{
}
