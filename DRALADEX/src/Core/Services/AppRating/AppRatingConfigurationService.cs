namespace DRALADEX.Core.Services.AppRating;

/// <summary>
/// AppRatingConfigurationService of the app.
/// </summary>
public class AppRatingConfigurationService : IAppRatingConfigurationService
{
}
