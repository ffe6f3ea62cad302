using DRALADEX.Core.Services.Telecare.Connection.Interfaces;

namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// BleConnectionStateProvider of the app.
/// </summary>
public class BleConnectionStateProvider : IBleConnectionStateProvider
{
}
