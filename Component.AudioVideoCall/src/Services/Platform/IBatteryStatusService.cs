namespace Component.AudioVideoCall.Services.Platform
{
    /// <summary>
    /// Represents a service for monitoring battery status.
    /// </summary>
    public interface IBatteryStatusService
    {
        /// <summary>
        /// Registers for a battery level change event.
        /// </summary>
        /// <param name="callback">The callback method to be invoked when the battery level changes.</param>
        void RegisterForLevelChange(Action<int> callback);

        /// <summary>
        /// Unregisters from a battery level change event.
        /// </summary>
        /// <param name="callback">The callback method to be unregistered.</param>
        void UnregisterFromLevelChange(Action<int> callback);
    }
}
