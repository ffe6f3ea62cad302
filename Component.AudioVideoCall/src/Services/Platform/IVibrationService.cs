namespace Component.AudioVideoCall.Services.Platform
{
    /// <summary>
    /// Service class for managing VideoCall notification vibrations.
    /// </summary>
    public interface IVibrationService
    {
        /// <summary>
        /// Start the device vibration.
        /// </summary>
        void StartVibration();

        /// <summary>
        /// Stop the device vibration.
        /// </summary>
        void StopVibration();
    }
}
