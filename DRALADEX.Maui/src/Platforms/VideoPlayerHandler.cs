using Component.DigitalAssistant.MAUI.Views.VideoPage;
using Microsoft.Maui.Handlers;

namespace DRALADEX.Maui.Platforms;

/// <summary>
/// Draws the assistant's video player on the platform.
/// </summary>
public class VideoPlayerHandler() : ViewHandler<VideoPlayer, object>(ViewHandler.ViewMapper)
{
    /// <inheritdoc />
    protected override object CreatePlatformView() => new();
}
