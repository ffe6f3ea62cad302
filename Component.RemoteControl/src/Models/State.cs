namespace Component.RemoteControl.Models;

/// <summary>
/// Whether streaming is switched on or off.
/// </summary>
internal enum State
{
    Off,
    On
}
