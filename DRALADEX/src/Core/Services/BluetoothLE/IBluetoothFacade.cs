namespace DRALADEX.Core.Services.BluetoothLE;

/// <summary>
/// BluetoothFacade of the app.
/// </summary>
public interface IBluetoothFacade
{
}
