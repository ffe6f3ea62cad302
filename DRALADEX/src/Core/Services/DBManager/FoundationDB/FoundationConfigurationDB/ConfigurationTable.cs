namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// ConfigurationTable of the app.
/// </summary>
public class ConfigurationTable
{
}
