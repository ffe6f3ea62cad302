using Component.Command;
using Component.Contracts.Commands;
using DRALADEX.Core.Services;
using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.RateTheApp;

/// <summary>
/// View model of the UserRatingRequestDebug page.
/// </summary>
public class UserRatingRequestDebugViewModel : PropertyChangedHandlerBase
{
    public UserRatingRequestDebugViewModel(IAppRatingService appRatingService)
    {
        RequestUserRatingCommand = new AsyncCommand(_ => appRatingService.RequestUserRating());
    }

    /// <summary>
    /// Asks the user to rate the app.
    /// </summary>
    public IAsyncCommand RequestUserRatingCommand { get; }
}
