namespace Component.AudioVideoCall.Services.Platform
{
    /// <summary>
    /// Service class for managing ringtone playback.
    /// </summary>
    public interface IRingtoneService
    {
        /// <summary>
        /// Plays the specified ringtone.
        /// </summary>
        /// <param name="ringtoneName">The name of the ringtone to play.</param>
        /// <param name="fileType">The file type of the ringtone (e.g., "mp3").</param>
        void PlayRingtone(string ringtoneName, string fileType);

        /// <summary>
        /// Stops the currently playing ringtone.
        /// </summary>
        void StopRingtone();
    }
}
