namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// FoundationConfigurationRepository of the app.
/// </summary>
public interface IFoundationConfigurationRepository
{
}
