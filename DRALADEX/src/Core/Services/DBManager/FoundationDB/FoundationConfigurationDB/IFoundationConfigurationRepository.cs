namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// Reads and writes the stored configuration row.
/// </summary>
public interface IFoundationConfigurationRepository
{
    /// <summary>
    /// The stored row, or null when none is stored.
    /// </summary>
    FoundationConfigurationTable Get();

    /// <summary>
    /// Applies the change to the stored row (a new row when none is stored) and stores it.
    /// </summary>
    void Update(Action<FoundationConfigurationTable> change);
}
