namespace DRALADEX.Core.Services.AppRating;

/// <summary>
/// AppLaunchManager of the app.
/// </summary>
public class AppLaunchManager
{
}
