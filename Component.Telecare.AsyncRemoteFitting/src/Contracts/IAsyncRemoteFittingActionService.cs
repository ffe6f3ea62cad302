namespace Component.Telecare.AsyncRemoteFitting.Contracts;

/// <summary>
/// What the app does around a remote fitting; the app implements it.
/// </summary>
public interface IAsyncRemoteFittingActionService
{
    /// <summary>
    /// Opens the page shown after a fitting.
    /// </summary>
    Task NavigateToPostFittingPageAsync();

    /// <summary>
    /// Records that the fitting was applied.
    /// </summary>
    Task UpdateFittingCompletedFlagsAsync();
}
