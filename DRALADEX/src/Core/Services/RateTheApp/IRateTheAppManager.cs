namespace DRALADEX.Core.Services.RateTheApp;

/// <summary>
/// Takes the user to the app's store page.
/// </summary>
public interface IRateTheAppManager
{
    /// <summary>
    /// Opens the store page of the app.
    /// </summary>
    Task LaunchStore();
}
