namespace DRALADEX.Core.Services.DBUpdate;

/// <summary>
/// Brings the app's database to the current schema.
/// </summary>
public interface IDbUpdateService
{
    /// <summary>
    /// Creates or updates the app's tables.
    /// </summary>
    void Update();
}
