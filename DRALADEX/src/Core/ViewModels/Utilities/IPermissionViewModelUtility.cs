using Component.Permission.Abstractions.Enums;

namespace DRALADEX.Core.ViewModels.Utilities;

/// <summary>
/// Asks the user for a permission, explaining it where needed.
/// </summary>
public interface IPermissionViewModelUtility
{
    /// <summary>
    /// Requests the permission; the completion source is completed once the user has answered.
    /// </summary>
    Task<Component.Permission.Abstractions.Models.Permission> RequestPermission(PermissionType permissionType, bool showRationale, TaskCompletionSource<bool> userAnswered);
}
