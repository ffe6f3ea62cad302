namespace DRALADEX.Core.Services;

/// <summary>
/// AppRatingService of the app.
/// </summary>
public interface IAppRatingService
{
}
