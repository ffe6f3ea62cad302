namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// Platform facts and pages the app uses.
/// </summary>
public interface IPlatformService
{
    /// <summary>
    /// Opens the app's settings page of the platform.
    /// </summary>
    void OpenSettingsPage();
}
