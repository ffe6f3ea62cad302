/*
 * Requests the runtime permissions the Telecare connection needs and picks the set by platform.
 * Every platform gets camera and location-when-in-use, and any platform other than iOS also gets
 * Bluetooth. After the utility has handled that list, notification permission is requested
 * separately. The utility's results are returned as a list that does not include the notification
 * outcome.
 */
using Component.Permission.Abstractions.Enums;
using Component.Permission.Abstractions.Models;
using Component.Telecare.Connection.Contracts;
using Component.Telecare.Connection.Services.Interfaces;
using Microsoft.Maui.Devices;

namespace Component.Telecare.Connection.Services;

public class PermissionService : IPermissionService
{
    private readonly IDeviceInfo _deviceInfo;
    private readonly ITelecarePermissionViewModelUtility _permissionUtility;
    private readonly ITelecareNotificationPermissionService _notificationPermissionService;

    public PermissionService(ITelecarePermissionViewModelUtility permissionUtility,
        ITelecareNotificationPermissionService notificationPermissionService, IDeviceInfo deviceInfo)
    {
        _permissionUtility = permissionUtility;
        _notificationPermissionService = notificationPermissionService;
        _deviceInfo = deviceInfo;
    }

    public async Task<IList<Permission.Abstractions.Models.Permission>> RequestPermissions()
    {
        // Any platform that is not iOS, not only Android, receives the Android set.
        var permissions = _deviceInfo.Platform == DevicePlatform.iOS
            ? GetIosPermissionTypes()
            : GetAndroidPermissionTypes();

        var result = await _permissionUtility.RequestPermissions(permissions, false, new TaskCompletionSource<bool>());

        await _notificationPermissionService.RequestNotificationPermission();
        
        return result.ToList();
    }

    /// <summary>
    /// GetCommonPermissionTypes builds a new list on each call, so adding Bluetooth here never
    /// alters the iOS set.
    /// </summary>
    private IList<PermissionType> GetAndroidPermissionTypes()
    {
        var permissions = GetCommonPermissionTypes();
        permissions.Add(PermissionType.BlueTooth);
        return permissions;
    }

    private IList<PermissionType> GetIosPermissionTypes()
    {
        return GetCommonPermissionTypes();
    }

    private static IList<PermissionType> GetCommonPermissionTypes()
    {
        return new List<PermissionType>
        {
            PermissionType.CameraPlugin,
            PermissionType.LocationWhenInUse
        };
    }
}
