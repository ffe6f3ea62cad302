using Component.AudioVideoCall.Core.Models;

namespace Component.AudioVideoCall.Services.LiveSwitch
{
    /// <summary>
    /// Specifies the connection mode for LiveSwitch.
    /// </summary>
    public enum LiveSwitchConnectionMode
    {
        /// <summary>
        /// Explicit values start at 1, so a default of zero matches none of the modes.
        /// </summary>
        Mcu = 1,
        Sfu = 2,
        Peer = 3
    }

    /// <summary>
    /// Specifies the peer events for LiveSwitch.
    /// </summary>
    public enum PeerEvents
    {
        /// <summary>
        /// None is the zero value and so the default when no peer event has occurred.
        /// </summary>
        None,
        PeerJoining,
        PeerJoined,
        PeerLeft,
        PeerLeaving,
        /// <summary>
        /// The reconnect states follow PeerReconnecting, then either PeerReconnected or
        /// PeerReconnectionFailed.
        /// </summary>
        PeerReconnecting,
        PeerReconnected,
        /// <summary>
        /// A failed reconnection is what the RampDownCall flag reports.
        /// </summary>
        PeerReconnectionFailed
    }

    /// <summary>
    /// Represents a service for managing LiveSwitch connections.
    /// </summary>
    public interface ILiveSwitchConnectionService : IDisposable
    {
        /// <summary>
        /// Joins a call asynchronously.
        /// </summary>
        /// <param name="callArgs">The call arguments.</param>
        void JoinCallAsync(CallArgs callArgs);

        /// <summary>
        /// Leaves a call asynchronously.
        /// </summary>
        void LeaveCallAsync();

        /// <summary>
        /// Leaves a channel.
        /// </summary>
        void LeaveChannel();

        /// <summary>
        /// Ends the current call.
        /// </summary>
        void EndCall();

        /// <summary>
        /// Declines the current call.
        /// </summary>
        void DeclineCall();

        /// <summary>
        /// Opens an SFU upstream connection.
        /// </summary>
        void OpenSfuUpstreamConnection();

        /// <summary>
        /// Builds an SFU upstream connection with the specified tag.
        /// </summary>
        /// <param name="tag">The tag.</param>
        void OpenSfuUpstreamConnection(string tag);

        /// <summary>
        /// Builds an SFU downstream connection with the specified connection ID.
        /// </summary>
        /// <param name="connectionId">The connection ID.</param>
        void OpenSfuDownstreamConnection(string connectionId);

        /// <summary>
        /// Ramps down the call.
        /// </summary>
        void RampDownCall(bool isReconnectFailed);
    }
}
