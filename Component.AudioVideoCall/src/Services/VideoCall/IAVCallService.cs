using Component.AudioVideoCall.Core.Models;

namespace Component.AudioVideoCall.Services.VideoCall
{
    /// <summary>
    /// Represents a service for managing audio-video calls.
    /// </summary>
    public interface IAVCallService: IDisposable
    {

        /// <summary>
        /// Prepares the call for initiation.
        /// </summary>
        /// <param name="payload">The voip payload data.</param>
        Task StartPrepareCall(string payload);

        /// <summary>
        /// Stops the call preparation.
        /// </summary>
        void StopPrepareCall();

        /// <summary>
        /// Raised for data-channel messages from the remote side of the call.
        /// </summary>
        event EventHandler<MessageReceivedEventArgs>? MessageReceived;

        /// <summary>
        /// Raised when the connection state of the call changes, e.g. Connected once it is joined or
        /// Failed when it could not be joined.
        /// </summary>
        event EventHandler<CallConnectionState>? ConnectionStateChanged;

        /// <summary>
        /// Gets status of call.
        /// </summary>
        /// <remarks>Returns true if call is in progress; false otherwise.</remarks>
        bool IsCallInProgress { get; }

        /// <summary>
        /// Gets the origin of the call.
        /// </summary>
        /// <remarks>
        /// The origin can be Internal for HI calls, External for Customer Service Agent calls.
        /// </remarks>
        CallOrigin CallOrigin { get; }

        /// <summary>
        /// Gets the session ID associated with the call.
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// Gets the type of the call.
        /// </summary>
        CallType CallType { get; }

        /// <summary>
        /// Declines the call asynchronously.
        /// Close the ringing call screen and push notification
        /// </summary>
        Task DeclineCallAsync();

        /// <summary>
        /// Leaves the call.
        /// </summary>
        void LeaveCall();
        /// <summary>
        /// Sends a key and value pair to the remote side over the call's message channel.
        /// </summary>
        void SendMessage(string msgKey, string msgValue);
    }
}
