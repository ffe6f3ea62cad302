using Component.AudioVideoCall.Services.VideoCall;

namespace DRALADEX.Core.Services.VideoCall;

/// <summary>
/// VideoCallAdapter of the app.
/// </summary>
public class VideoCallAdapter
{
}
