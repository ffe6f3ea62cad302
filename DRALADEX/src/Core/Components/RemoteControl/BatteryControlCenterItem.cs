namespace DRALADEX.Core.Components.RemoteControl;

/// <summary>
/// BatteryControlCenterItem of the app.
/// </summary>
public class BatteryControlCenterItem
{
}
