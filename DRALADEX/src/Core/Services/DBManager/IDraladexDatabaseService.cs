namespace DRALADEX.Core.Services.DBManager;

/// <summary>
/// DraladexDatabaseService of the app.
/// </summary>
public interface IDraladexDatabaseService
{
}
