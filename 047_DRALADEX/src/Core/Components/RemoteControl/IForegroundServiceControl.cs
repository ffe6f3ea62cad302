namespace DRALADEX.Core.Components.RemoteControl;

/// <summary>
/// ForegroundServiceControl of the app.
/// </summary>
public interface IForegroundServiceControl
{
}
