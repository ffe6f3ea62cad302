namespace DRALADEX.Core.Services.BluetoothLE;

/// <summary>
/// BleBondingService of the app.
/// </summary>
public interface IBleBondingService
{
}
