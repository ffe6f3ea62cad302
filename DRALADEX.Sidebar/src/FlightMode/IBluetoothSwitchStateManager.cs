using DRALADEX.Sidebar.Enums;

namespace DRALADEX.Sidebar.FlightMode;

/// <summary>
/// Bridges the settings Bluetooth toggle to flight mode. The toggle being on means flight mode is
/// off and the aids are connected on both sides.
/// </summary>
public interface IBluetoothSwitchStateManager
{
    /// <summary>
    /// Occurs when the bluetooth switch state gets changed.
    /// </summary>
    event EventHandler<bool>? BluetoothSwitchStateChanged;

    /// <summary>
    /// Get the current bluetooth state.
    /// </summary>
    /// <returns>Returns a task that represents the asynchronous operation,
    /// containing the result as a boolean that indicates whether the Bluetooth
    /// toggle is on.</returns>
    Task<bool> GetCurrentBluetoothState();

    /// <summary>
    /// Turns On Bluetooth toggle.
    /// This method Deactivate FlightMode. 
    /// </summary>
    /// <returns>The result of the FlightMode deactivation.</returns>
    Task<FlightModeToggleResult> TurnOnBluetoothToggleAsync();

    /// <summary>
    /// Turns Off Bluetooth toggle.
    /// This method Activate FlightMode.
    /// </summary>
    /// <returns>True if FlightMode is successfully activated else false</returns>
    Task<bool> TurnOffBluetoothToggleAsync();
}
