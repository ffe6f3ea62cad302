using Component.Permission.Abstractions;
using Component.Permission.Abstractions.Bluetooth;
using Component.Permission.Abstractions.Enums;
using Component.Telecare.Connection.Contracts;
using PermissionResult = Component.Permission.Abstractions.Models.Permission;

namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// Asks the user for the permissions a Telecare connection uses, through the app's permission
/// managers.
/// </summary>
public class TelecarePermissionService : ITelecarePermissionViewModelUtility, ITelecareNotificationPermissionService
{
    private readonly IPermissionManager _permissionManager;
    private readonly INotificationsPermissionManager _notificationsPermissionManager;

    /// <summary>
    /// Uses the app's runtime and notification permission managers.
    /// </summary>
    public TelecarePermissionService(IPermissionManager permissionManager, INotificationsPermissionManager notificationsPermissionManager)
    {
        _permissionManager = permissionManager;
        _notificationsPermissionManager = notificationsPermissionManager;
    }

    /// <summary>
    /// Requests each permission in turn; the completion source gets whether all were granted.
    /// </summary>
    public async Task<IEnumerable<PermissionResult>> RequestPermissions(IList<PermissionType> permissionTypes, bool showRationale, TaskCompletionSource<bool> completionSource)
    {
        var results = new List<PermissionResult>();
        foreach (var permissionType in permissionTypes)
        {
            results.Add(await _permissionManager.RequestPermissionAsync(permissionType, CancellationToken.None));
        }

        completionSource?.TrySetResult(results.All(result => result.Status == PermissionStatus.Granted));
        return results;
    }

    /// <inheritdoc />
    public async Task RequestNotificationPermission() => await _notificationsPermissionManager.RequestPermission();
}
