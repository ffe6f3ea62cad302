using Component.Permission.Abstractions.Enums;

namespace Component.Telecare.Connection.Contracts;

/// <summary>
/// Implemented by the app: asks the user for runtime permissions.
/// </summary>
public interface ITelecarePermissionViewModelUtility
{
    Task<IEnumerable<Permission.Abstractions.Models.Permission>> RequestPermissions(IList<PermissionType> permissionTypes, bool showRationale, TaskCompletionSource<bool> completionSource);
}
