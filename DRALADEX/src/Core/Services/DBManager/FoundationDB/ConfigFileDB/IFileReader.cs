namespace DRALADEX.Core.Services.DBManager.FoundationDB.ConfigFileDB;

/// <summary>
/// FileReader of the app.
/// </summary>
public interface IFileReader
{
}
