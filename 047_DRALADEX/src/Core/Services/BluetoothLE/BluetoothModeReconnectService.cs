using DRALADEX.Sidebar.FlightMode;

namespace DRALADEX.Core.Services.BluetoothLE;

/// <summary>
/// BluetoothModeReconnectService of the app.
/// </summary>
public class BluetoothModeReconnectService : IBluetoothModeReconnectService
{
}
