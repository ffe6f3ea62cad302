using SQLite;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// The app's database: one SQLite file reached through sqlite-net.
/// </summary>
public class FoundationDatabase
{
    /// <summary>
    /// Opens the database file, creating it when it is missing.
    /// </summary>
    public FoundationDatabase(string databasePath)
    {
        Connection = new SQLiteConnection(databasePath);
    }

    /// <summary>
    /// The open connection to the database file.
    /// </summary>
    public SQLiteConnection Connection { get; }
}
