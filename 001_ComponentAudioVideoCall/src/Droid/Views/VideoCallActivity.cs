namespace Component.AudioVideoCall.Droid.Views;

/// <summary>
/// The platform screen of a running video call.
/// </summary>
public class VideoCallActivity
{
    /// <summary>
    /// Whether a video call screen is open.
    /// </summary>
    public static bool IsRunning { get; set; }
}
