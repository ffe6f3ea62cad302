namespace DRALADEX.Core.Components.RemoteControl;

/// <summary>
/// RemoteControlHelper of the app.
/// </summary>
public interface IRemoteControlHelper
{
}
