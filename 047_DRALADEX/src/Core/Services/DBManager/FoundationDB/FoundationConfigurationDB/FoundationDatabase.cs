namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// FoundationDatabase of the app.
/// </summary>
public class FoundationDatabase
{
}
