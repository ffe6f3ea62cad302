using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.RateTheApp;

/// <summary>
/// View model of the UserRatingRequestDebug page.
/// </summary>
public class UserRatingRequestDebugViewModel : PropertyChangedHandlerBase
{
}
