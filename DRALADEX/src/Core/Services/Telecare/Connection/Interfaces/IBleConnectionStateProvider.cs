namespace DRALADEX.Core.Services.Telecare.Connection.Interfaces;

/// <summary>
/// BleConnectionStateProvider of the app.
/// </summary>
public interface IBleConnectionStateProvider
{
}
