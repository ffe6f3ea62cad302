using RENBEVIA.Foundation.Audio.Abstractions.Exception;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts;

/// <summary>
/// What the remote control needs from the app that hosts it.
/// </summary>
public interface IRemoteControlClientHelper
{
    /// <summary>
    /// Hardware platform of the connected hearing aids.
    /// </summary>
    Platform HaPlatform { get; }

    /// <summary>
    /// Shows the error of a tone that could not be played.
    /// </summary>
    Task DisplayToneStatusErrorAsync(ToneStatusException toneStatusException);

    /// <summary>
    /// Opens the app's debug page.
    /// </summary>
    Task OpenDebugPage();
}
