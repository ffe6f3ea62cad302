/*
 * Declares an asynchronous Bluetooth permission check and request, each yielding a nullable pair
 * of status and type.
 */
using System;
using System.Threading.Tasks;
using Component.Permission.Abstractions.Enums;

namespace Component.Permission.Abstractions.Bluetooth;

public interface IBluetoothPermissionManager
{
    Task<Tuple<PermissionStatus, Type>?> CheckPermissionStatus();

    Task<Tuple<PermissionStatus, Type>?> RequestPermission();
}
