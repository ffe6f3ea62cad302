namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// FoundationPersistencyMigration of the app.
/// </summary>
public class FoundationPersistencyMigration : IFoundationPersistencyMigration
{
}
