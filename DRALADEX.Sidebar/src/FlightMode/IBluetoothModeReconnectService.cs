/*
 * Declares reconnection operations for the hearing system and an initialization call.
 */
namespace DRALADEX.Sidebar.FlightMode;

public interface IBluetoothModeReconnectService
{
    Task ReconnectHearingSystemAsync();
    Task TryReconnectBleHearingSystem();
    void Init();
}
