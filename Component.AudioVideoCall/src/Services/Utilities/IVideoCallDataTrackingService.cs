using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.VideoCall;
using Component.Permission.Abstractions.Enums;

namespace Component.AudioVideoCall.Services.Utilities;

/// <summary>
/// Represents a service for tracking video call data.
/// </summary>
public interface IVideoCallDataTrackingService
{
    /// <summary>
    /// Tracks the permission status for a call.
    /// </summary>
    /// <param name="permissionStatus">The permission status.</param>
    /// <param name="declinedPermission">The declined permission.</param>
    void TrackCallPermission(PermissionStatus permissionStatus, string declinedPermission);

    /// <summary>
    /// Tracks the incoming call data.
    /// </summary>
    /// <param name="callType">The type of the call.</param>
    /// <param name="callState">The current state of the call.</param>
    /// <param name="callOrigin">The origin party of the call.</param>
    void TrackIncomingCall(CallType callType, CallState callState, CallOrigin callOrigin);

    /// <summary>
    /// Tracks the state of the audio during a call.
    /// </summary>
    /// <param name="isAudioMuted">Indicates whether the audio is muted.</param>
    void TrackAudioState(bool isAudioMuted);

    /// <summary>
    /// Tracks the state of the video during a call.
    /// </summary>
    /// <param name="isVideoOff">Indicates whether the video is off.</param>
    void TrackVideoState(bool isVideoOff);

    /// <summary>
    /// Tracks the call failure.
    /// </summary>
    /// <param name="failureMessage">The reason for the call failure.</param>
    void TrackCallFailed(string failureMessage);

    /// <summary>
    /// Tracks the end of a call.
    /// </summary>
    /// <param name="endCallOrigin">The type of call end.</param>
    void TrackCallEnded(EndCallOrigin endCallOrigin);

    /// <summary>
    /// Tracks the video call strategy.
    /// </summary>
    /// <param name="videoCallStrategies">The strategy used for the video call.</param>
    void TrackCallStrategy(VideoCallStrategies videoCallStrategies);
}
