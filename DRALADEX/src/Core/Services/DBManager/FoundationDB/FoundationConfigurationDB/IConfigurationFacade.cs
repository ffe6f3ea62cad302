namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// ConfigurationFacade of the app.
/// </summary>
public interface IConfigurationFacade
{
}
