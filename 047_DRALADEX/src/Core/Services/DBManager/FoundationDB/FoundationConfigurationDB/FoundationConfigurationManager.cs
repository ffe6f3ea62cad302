namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// FoundationConfigurationManager of the app.
/// </summary>
public class FoundationConfigurationManager
{
}
