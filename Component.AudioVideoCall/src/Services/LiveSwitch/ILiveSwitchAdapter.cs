/*
 * Declares the adapter over LiveSwitch calls. Callers drive the client, the call lifecycle and
 * local media through its methods, and receive incoming messages and connection-state changes
 * through its two events.
 */
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Models.LiveSwitch;

namespace Component.AudioVideoCall.Services.LiveSwitch
{
    public interface ILiveSwitchAdapter
    {
        event EventHandler<MessageReceivedEventArgs>? MessageReceived;
        event EventHandler<CallConnectionState> ConnectionStateChanged;

        string CreateClient(LiveSwitchCallArgs callArgs);
        void SetToken(string token);
        void JoinCall(CallArgs callArgs);
        void LeaveCall();
        void RegisterClient();
        void SendMessage(string msgKey, string msgValue);
        void LeaveChannel();
        void ToggleAudio();
        void ToggleVideo();
        void PauseLocalMedia();
        void ResumeLocalMedia();
        void EndCall();
        void DeclineCall();
    }
}
