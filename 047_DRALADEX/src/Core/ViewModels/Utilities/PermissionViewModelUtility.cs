namespace DRALADEX.Core.ViewModels.Utilities;

/// <summary>
/// PermissionViewModelUtility of the app.
/// </summary>
public class PermissionViewModelUtility : IPermissionViewModelUtility
{
}
