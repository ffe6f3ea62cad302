namespace DRALADEX.Core.Interfaces.Services.Managers;

/// <summary>
/// Leads the app from its start to its first page.
/// </summary>
public interface IAppLaunchManager
{
    /// <summary>
    /// Shows the page the app starts on.
    /// </summary>
    Task InitiateLaunchSequence();

    /// <summary>
    /// Warns the user of an alpha build.
    /// </summary>
    Task ShowAlphaWarning();
}
