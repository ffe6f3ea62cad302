using global::VideoCall.Core.Models;

namespace Component.AudioVideoCall.Services.VideoCall;

/// <summary>
/// Defines operations for IVideoCallConfigurationService.
/// </summary>
public interface IVideoCallConfigurationService
{
    /// <summary>
    /// Gets the VideoCallConfiguration object.
    /// </summary>
    VideoCallConfiguration VideoCallConfiguration { get; }
}
