namespace DRALADEX.Core.Services.DBManager.Migration;

/// <summary>
/// FoundationPersistencyMigration of the app.
/// </summary>
public class FoundationPersistencyMigration : IFoundationPersistencyMigration
{
}
