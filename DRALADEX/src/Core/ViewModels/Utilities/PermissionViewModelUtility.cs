using Component.Permission.Abstractions;
using Component.Permission.Abstractions.Enums;
using PermissionModel = Component.Permission.Abstractions.Models.Permission;

namespace DRALADEX.Core.ViewModels.Utilities;

/// <summary>
/// Asks the platform for a permission through the permission manager.
/// </summary>
public class PermissionViewModelUtility(IPermissionManager permissionManager) : IPermissionViewModelUtility
{
    /// <inheritdoc />
    public async Task<PermissionModel> RequestPermission(PermissionType permissionType, bool showRationale, TaskCompletionSource<bool> userAnswered)
    {
        var permission = await permissionManager.RequestPermissionAsync(permissionType, CancellationToken.None);
        userAnswered.TrySetResult(permission.Status == PermissionStatus.Granted);
        return permission;
    }
}
