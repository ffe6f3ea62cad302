namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// The configuration row in the app's database. Changes are applied one at a time, so two
/// writers of different columns do not undo each other.
/// </summary>
public class FoundationConfigurationRepository : IFoundationConfigurationRepository
{
    private readonly FoundationDatabase _database;
    private readonly object _lock = new();

    public FoundationConfigurationRepository(FoundationDatabase database)
    {
        _database = database;
    }

    /// <inheritdoc />
    public FoundationConfigurationTable Get()
    {
        lock (_lock)
        {
            return _database.Connection.Table<FoundationConfigurationTable>().FirstOrDefault();
        }
    }

    /// <inheritdoc />
    public void Update(Action<FoundationConfigurationTable> change)
    {
        lock (_lock)
        {
            var configuration = _database.Connection.Table<FoundationConfigurationTable>().FirstOrDefault() ?? new FoundationConfigurationTable();
            change(configuration);
            _database.Connection.InsertOrReplace(configuration);
        }
    }
}
