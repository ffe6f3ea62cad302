namespace DRALADEX.Core.Services.DBManager.FoundationDB.ConfigFileDB;

/// <summary>
/// ConfigFileUpdater of the app.
/// </summary>
public interface IConfigFileUpdater
{
}
