using Component.AudioVideoCall.Core.Models;

namespace Component.AudioVideoCall.Services.VideoCall
{

    /// <summary>
    /// Enumeration representing the different video call strategies.
    /// </summary>
    public enum VideoCallStrategies
    {
        /// <summary>
        /// No video call strategy.
        /// </summary>
        None,
        /// <summary>
        /// video call strategy using IceLink.
        /// </summary>
        IceLink,
        /// <summary>
        /// video call strategy using LiveSwitch.
        /// </summary>
        LiveSwitch
    }

    /// <summary>
    /// Represents the interface for a video call strategy.
    /// </summary>
    public interface IVideoCallStrategy : IDisposable
    {
        /// <summary>
        /// Gets the current video call strategy.
        /// </summary>
        VideoCallStrategies CurrentStrategy { get; }

        /// <summary>
        /// Gets the origin of the call.
        /// </summary>
        CallOrigin CallOrigin { get; }

        /// <summary>
        /// Gets the type of the call.
        /// </summary>
        CallType CallType { get; }

        /// <summary>
        /// Gets a value indicating whether a call is in progress.
        /// </summary>
        bool IsCallInProgress { get; }

        /// <summary>
        /// Gets the request ID.
        /// </summary>
        string RequestId { get; }

        /// <summary>
        /// Gets the session context.
        /// </summary>
        string SessionContext { get; }

        /// <summary>
        /// Gets the session ID.
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// Event that is raised when the connection state of a call changes.
        /// </summary>
        event EventHandler<CallConnectionState>? ConnectionStateChanged;

        /// <summary>
        /// Event that is raised when a message is received.
        /// </summary>
        event EventHandler<MessageReceivedEventArgs>? MessageReceived;

        /// <summary>
        /// Gets the caller details asynchronously.
        /// </summary>
        /// <returns>The caller details.</returns>
        Task<HcpDetails>? GetCallerDetailsAsync();

        /// <summary>
        /// Gets the voip payload data.
        /// </summary>
        /// <param name="payload">The payload.</param>
        /// <returns>The voip payload.</returns>
        VoipPayload GetDataFromPayload(string payload);

        /// <summary>
        /// Sets the voip payload data.
        /// </summary>
        /// <param name="payload">The voip payload.</param>
        void SetPayload(VoipPayload payload);

        /// <summary>
        /// Ends the current call.
        /// </summary>
        void EndCall();

        /// <summary>
        /// Starts the call preparation process.
        /// </summary>
        /// <param name="payload">The voip payload data.</param>
        Task StartPrepareCall(string payload);

        /// <summary>
        /// Stops the call preparation process.
        /// </summary>
        void StopPrepareCall();

        /// <summary>
        /// Sets the preparation status for the UI.
        /// </summary>
        /// <param name="preparationStatus">The preparation status.</param>
        void SetUIPreparationStatus(PreparationStatus preparationStatus);

        /// <summary>
        /// Joins a call asynchronously.
        /// </summary>
        /// <param name="callArgs">The call arguments.</param>
        Task JoinCallAsync(CallArgs callArgs);

        /// <summary>
        /// Leaves the current call.
        /// </summary>
        void LeaveCall();

        /// <summary>
        /// Toggles the audio mute status.
        /// </summary>
        void ToggleAudioMute();

        /// <summary>
        /// Toggles the video mute status.
        /// </summary>
        void ToggleVideoMute();

        /// <summary>
        /// Pauses the local media.
        /// </summary>
        void PauseLocalMedia();

        /// <summary>
        /// Resumes the local media.
        /// </summary>
        void ResumeLocalMedia();

        /// <summary>
        /// Declines the call asynchronously.
        /// Close the ringing call screen and push notification
        /// </summary>
        Task DeclineCallAsync();
        /// <summary>
        /// Sends a key and value pair over the active connection; the implementation chosen by the
        /// strategy decides delivery.
        /// </summary>
        void SendMessage(string msgKey, string msgValue);
    }
}
