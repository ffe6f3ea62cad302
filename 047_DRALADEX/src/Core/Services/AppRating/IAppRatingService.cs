namespace DRALADEX.Core.Services.AppRating;

/// <summary>
/// AppRatingService of the app.
/// </summary>
public interface IAppRatingService
{
}
