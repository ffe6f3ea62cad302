/*
 * Declares notification permission check and request, each returning a status with a possibly null
 * type in a value tuple.
 */
using System;
using System.Threading.Tasks;
using Component.Permission.Abstractions.Enums;

namespace Component.Permission.Abstractions.Bluetooth;

public interface INotificationsPermissionManager
{
    Task<(PermissionStatus permissionStatus, Type? permission)> CheckPermissionStatus();

    Task<(PermissionStatus permissionStatus, Type? permission)> RequestPermission();
}
