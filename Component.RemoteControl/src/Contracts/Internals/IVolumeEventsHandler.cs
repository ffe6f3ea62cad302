using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Turns hearing system events into volume and connection callbacks for the view.
/// </summary>
internal interface IVolumeEventsHandler
{
    /// <summary>
    /// Called with true when the hearing aids connected, false otherwise.
    /// </summary>
    Func<bool, Task> HandleConnectionStateChange { get; set; }

    /// <summary>
    /// Called with the new slider value of a side.
    /// </summary>
    Action<int, Side> VolumeChanged { get; set; }
}
