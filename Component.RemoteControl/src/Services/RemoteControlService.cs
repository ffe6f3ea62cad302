using Component.RemoteControl.Contracts.Internals;

namespace Component.RemoteControl.Services;

/// <summary>
/// The remote control as a service of the app.
/// </summary>
internal class RemoteControlService : IRemoteControlService
{
}
