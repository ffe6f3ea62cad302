namespace DRALADEX.Core.Components.RemoteControl;

/// <summary>
/// AppVersionControlManager of the app.
/// </summary>
public interface IAppVersionControlManager
{
}
