namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// HiConfigurationRepository of the app.
/// </summary>
public class HiConfigurationRepository : IHiConfigurationRepository
{
}
