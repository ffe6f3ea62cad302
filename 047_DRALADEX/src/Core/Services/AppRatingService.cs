namespace DRALADEX.Core.Services;

/// <summary>
/// The app's rating requests.
/// </summary>
public class AppRatingService : IAppRatingService
{
}
