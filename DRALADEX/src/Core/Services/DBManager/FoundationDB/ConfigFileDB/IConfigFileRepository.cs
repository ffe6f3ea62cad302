namespace DRALADEX.Core.Services.DBManager.FoundationDB.ConfigFileDB;

/// <summary>
/// ConfigFileRepository of the app.
/// </summary>
public interface IConfigFileRepository
{
}
