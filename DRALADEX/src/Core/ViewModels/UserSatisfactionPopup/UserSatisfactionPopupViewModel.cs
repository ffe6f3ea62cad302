using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.UserSatisfactionPopup;

/// <summary>
/// View model of the UserSatisfactionPopup page.
/// </summary>
public class UserSatisfactionPopupViewModel : PropertyChangedHandlerBase
{
}
