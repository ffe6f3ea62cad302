/*
 * Declares the two pop-ups shown by the Bluetooth switch flow.
 */
using DRALADEX.Sidebar.Models;

namespace DRALADEX.Sidebar.FlightMode;

public interface IBluetoothSwitchPopUpManager
{
    Task ShowDeviceBluetoothOffPopUp();
    Task ShowHearingAidsNotConnectedPopUp();
}
