using DRALADEX.Core.Services.DBManager.FoundationDB.DeviceInformationDB;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

namespace DRALADEX.Core.Services.DBUpdate;

/// <summary>
/// Brings the app's database to the current schema: creates the missing tables, adds the missing
/// columns and stores the configuration row a new database starts with.
/// </summary>
public class DbUpdateService : IDbUpdateService
{
    private readonly FoundationDatabase _database;
    private readonly IFoundationConfigurationRepository _foundationConfigurationRepository;

    public DbUpdateService(FoundationDatabase database, IFoundationConfigurationRepository foundationConfigurationRepository)
    {
        _database = database;
        _foundationConfigurationRepository = foundationConfigurationRepository;
    }

    /// <inheritdoc />
    public void Update()
    {
        _database.Connection.CreateTable<FoundationConfigurationTable>();
        _database.Connection.CreateTable<DeviceInfoTable>();

        if (_foundationConfigurationRepository.Get() is null)
        {
            _foundationConfigurationRepository.Update(_ => { });
        }
    }
}
