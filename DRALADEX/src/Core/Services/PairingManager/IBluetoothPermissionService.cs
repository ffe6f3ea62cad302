namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// The Bluetooth permission of the platform.
/// </summary>
public interface IBluetoothPermissionService
{
    /// <summary>
    /// Whether the Bluetooth permission is granted, asking for it where needed.
    /// </summary>
    Task<bool> IsBluetoothPermissionGranted();

    /// <summary>
    /// Tells the user the Bluetooth permission is missing.
    /// </summary>
    Task DisplayBluetoothPermissionNotGrantedAlert();

    /// <summary>
    /// Asks the user to allow Bluetooth in the settings.
    /// </summary>
    Task DisplayUserToEnableBluetoothPermissionInSettingsAlert();
}
