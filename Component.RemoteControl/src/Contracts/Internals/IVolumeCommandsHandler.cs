using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Writes volume and counts taps that open the debug page.
/// </summary>
internal interface IVolumeCommandsHandler
{
    /// <summary>
    /// Writes the volume; false when it failed.
    /// </summary>
    Task<bool> WriteVolumeAsync(int volumeValue, ReceiverSide receiverSide);

    /// <summary>
    /// Counts a tap on the debug area.
    /// </summary>
    Task OpenDebugPage();
}
