using Component.Contracts;
using Component.Permission.Abstractions.Bluetooth;
using Component.Permission.Abstractions.Enums;

namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// The permissions the app's components ask for.
/// </summary>
public class AppPermissions(IBluetoothPermissionManager bluetoothPermissionManager) : IAppPermissions
{
    /// <summary>
    /// Whether the Bluetooth permission is granted, asking the user when it is not yet.
    /// </summary>
    public async Task<bool> EnsureBluetoothPermissionAsync()
    {
        var status = await bluetoothPermissionManager.CheckPermissionStatus();
        if (status?.Item1 != PermissionStatus.Granted)
        {
            status = await bluetoothPermissionManager.RequestPermission();
        }

        return status?.Item1 == PermissionStatus.Granted;
    }
}
