using Component.RemoteControl.Helpers.EventArgs;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// The button that starts and stops streaming from the TV.
/// </summary>
internal interface ITvSource
{
    /// <summary>
    /// Raised when the button should be shown or hidden.
    /// </summary>
    event EventHandler<StateChangedEventArgs> TvSourceButtonChanged;

    /// <summary>
    /// Enables the button.
    /// </summary>
    void EnableTvSource();

    /// <summary>
    /// Marks whether the source streams from the TV.
    /// </summary>
    void SetStreaming(StreamingSource source);

    /// <summary>
    /// Reads the bonded TV streamers and shows or hides the button.
    /// </summary>
    Task UpdateStreamingDevicesAsync();
}
