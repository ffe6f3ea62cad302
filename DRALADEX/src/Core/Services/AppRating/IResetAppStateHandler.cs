namespace DRALADEX.Core.Services.AppRating;

/// <summary>
/// ResetAppStateHandler of the app.
/// </summary>
public interface IResetAppStateHandler
{
}
