using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Maps directional hearing states to brand images and localized texts.
/// </summary>
internal interface IDirectionalHearingResourcesMapper
{
    /// <summary>
    /// The image of the focus direction.
    /// </summary>
    Task<string?> GetImage(Slnf slnf);

    /// <summary>
    /// The image of the microphone setting.
    /// </summary>
    Task<string?> GetImage(IntelliZoom intelliZoom);

    /// <summary>
    /// The text of the focus direction.
    /// </summary>
    string GetDisplayText(Slnf slnf);

    /// <summary>
    /// The text of the microphone setting.
    /// </summary>
    string GetDisplayText(IntelliZoom intelliZoom);
}
