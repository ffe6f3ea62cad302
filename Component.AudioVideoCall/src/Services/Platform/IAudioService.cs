/*
 * Declares initializing and terminating a platform audio session.
 */
namespace Component.AudioVideoCall.Services.Platform
{
    public interface IAudioService
    {
        void InitializeAudioSession();
        void TerminateAudioSession();
    }
}
