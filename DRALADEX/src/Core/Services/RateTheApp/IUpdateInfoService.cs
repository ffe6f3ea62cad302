namespace DRALADEX.Core.Services.RateTheApp;

/// <summary>
/// Tells whether the store has a newer version.
/// </summary>
public interface IUpdateInfoService
{
    /// <summary>
    /// Whether an update is available.
    /// </summary>
    Task<bool> IsUpdateAvailable();
}
