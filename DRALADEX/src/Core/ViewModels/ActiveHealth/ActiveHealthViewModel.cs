using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.ActiveHealth;

/// <summary>
/// View model of the ActiveHealth page.
/// </summary>
public class ActiveHealthViewModel : PropertyChangedHandlerBase
{
}
