namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// ResetConfigurationService of the app.
/// </summary>
public class ResetConfigurationService : IResetConfigurationService
{
}
