namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// FoundationConfigurationTable of the app.
/// </summary>
public class FoundationConfigurationTable
{
}
