namespace DRALADEX.Core.Services;

/// <summary>
/// AppRatingService of the app.
/// </summary>
public interface IAppRatingService
{
    /// <summary>
    /// Asks the user to rate the app where the active brand switches the user rating request on: at
    /// the store page when an update is available, else in the platform's review dialog.
    /// </summary>
    Task RequestUserRating();
}
