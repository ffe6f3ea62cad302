namespace DRALADEX.Core.ViewModels.Utilities;

/// <summary>
/// The platform's own pages.
/// </summary>
public interface IPlatformUtility
{
    /// <summary>
    /// Opens the app's page in the platform settings.
    /// </summary>
    void GotoPlatformSettings();
}
