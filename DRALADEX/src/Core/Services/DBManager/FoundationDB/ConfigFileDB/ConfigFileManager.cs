namespace DRALADEX.Core.Services.DBManager.FoundationDB.ConfigFileDB;

/// <summary>
/// ConfigFileManager of the app.
/// </summary>
public class ConfigFileManager : IConfigFileManager
{
}
