namespace DRALADEX.Core.Services.ActivitiyIndicatorFactory;

/// <summary>
/// BluetoothAndBatteryStatusModelFactory of the app.
/// </summary>
public interface IBluetoothAndBatteryStatusModelFactory
{
}
