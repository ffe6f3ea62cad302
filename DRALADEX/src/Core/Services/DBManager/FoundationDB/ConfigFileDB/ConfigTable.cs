namespace DRALADEX.Core.Services.DBManager.FoundationDB.ConfigFileDB;

/// <summary>
/// ConfigTable of the app.
/// </summary>
public class ConfigTable
{
}
