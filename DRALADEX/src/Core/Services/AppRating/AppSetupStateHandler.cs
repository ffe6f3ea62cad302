namespace DRALADEX.Core.Services.AppRating;

/// <summary>
/// AppSetupStateHandler of the app.
/// </summary>
public class AppSetupStateHandler : IAppSetupStateHandler, IResetAppStateHandler
{
}
