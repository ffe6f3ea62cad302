namespace Component.AudioVideoCall.Services.Platform
{
    /// <summary>
    /// Represents a service for platform audio.
    /// </summary>
    public interface IPlatformAudioService
    {
        /// <summary>
        /// Requests audio focus.
        /// </summary>
        void RequestAudioFocus();

        /// <summary>
        /// Releases the audio focus.
        /// </summary>
        void ReleaseAudioFocus();

        /// <summary>
        /// Checks if media is playing.
        /// </summary>
        bool IsMediaPlaying();
    }
}
