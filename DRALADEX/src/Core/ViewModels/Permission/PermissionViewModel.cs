using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Permission;

/// <summary>
/// View model of the Permission page.
/// </summary>
public class PermissionViewModel : PropertyChangedHandlerBase
{
}
