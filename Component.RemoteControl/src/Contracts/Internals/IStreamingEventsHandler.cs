using Component.RemoteControl.Helpers.EventArgs;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Streaming events of the current Bluetooth hearing system.
/// </summary>
internal interface IStreamingEventsHandler
{
    /// <summary>
    /// Raised when the master side connects.
    /// </summary>
    event EventHandler Connected;

    /// <summary>
    /// Raised when the master side disconnects.
    /// </summary>
    event EventHandler Disconnected;

    /// <summary>
    /// Raised when a side's streaming source changes.
    /// </summary>
    event EventHandler<ValueChangedEventArgs<StreamingSource>> SourceChanged;

    /// <summary>
    /// Raised when a side's bonded streaming devices change; true when a TV streamer is available.
    /// </summary>
    event EventHandler<ValueChangedEventArgs<bool>> StreamingDeviceAvailabilityChanged;

    /// <summary>
    /// Raised when a side's streaming volume changes.
    /// </summary>
    event EventHandler<ValueChangedEventArgs<int>> VolumeChanged;

    /// <summary>
    /// Raised when another Bluetooth hearing system was selected.
    /// </summary>
    event Func<Task> Refresh;
}
