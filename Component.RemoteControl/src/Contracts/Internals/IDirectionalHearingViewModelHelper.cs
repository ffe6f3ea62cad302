using RENBEVIA.Foundation.Audio.Abstractions.Exception;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Images, texts, errors and tracking of the directional hearing tab.
/// </summary>
internal interface IDirectionalHearingViewModelHelper
{
    /// <summary>
    /// The image of the focus direction.
    /// </summary>
    Task<string?> GetImage(Slnf slnf);

    /// <summary>
    /// The image of the microphone setting.
    /// </summary>
    Task<string?> GetImage(IntelliZoom intellizoom);

    /// <summary>
    /// The text of the focus direction.
    /// </summary>
    string GetDisplayText(Slnf slnf);

    /// <summary>
    /// The text of the microphone setting.
    /// </summary>
    string GetDisplayText(IntelliZoom intellizoom);

    /// <summary>
    /// Shows the error of a tone that could not be played.
    /// </summary>
    Task DisplayToneStatusErrorAsync(ToneStatusException toneStatusException, string message);

    /// <summary>
    /// Tracks one name/value pair.
    /// </summary>
    void TrackEventData(string eventType, string eventName, string value);
}
