using Component.Telecare.AsyncRemoteFitting.Models;

namespace Component.Telecare.AsyncRemoteFitting.Interfaces;

/// <summary>
/// Opens the remote fitting flow.
/// </summary>
public interface INavigationActionService
{
    /// <summary>
    /// Opens the update page, or the error page when the fitting is used up or cannot be read.
    /// </summary>
    Task NavigateToFittingPageAsync(NavigationSource navigationSource);
}
