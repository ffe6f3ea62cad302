namespace DRALADEX.Core.Services.DBManager.FoundationDB.ConfigFileDB;

/// <summary>
/// ConfigurationFileUpdater of the app.
/// </summary>
public interface IConfigurationFileUpdater
{
}
