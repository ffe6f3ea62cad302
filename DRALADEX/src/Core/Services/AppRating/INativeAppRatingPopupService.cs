namespace DRALADEX.Core.Services.AppRating;

/// <summary>
/// The platform's own rating dialog.
/// </summary>
public interface INativeAppRatingPopupService
{
    /// <summary>
    /// Asks the user for a review in the platform's dialog.
    /// </summary>
    Task RequestReview();
}
