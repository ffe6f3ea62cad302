namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// The remote control as a service of the app.
/// </summary>
internal interface IRemoteControlService
{
}
