namespace DRALADEX.Core.Services.AppRating;

/// <summary>
/// AppStatus of the app.
/// </summary>
public class AppStatus
{
}
