namespace Component.AudioVideoCall.Services.LiveSwitch
{
    /// <summary>
    /// Represents a service for managing LiveSwitch clients.
    /// </summary>
    public interface ILiveSwitchClientService
    {
        /// <summary>
        /// Creates a new LiveSwitch client.
        /// </summary>
        /// <returns>The ID of the created client.</returns>
        string CreateClient();

        /// <summary>
        /// Registers the ILiveSwitchClient.
        /// </summary>
        void RegisterClient();
    }
}
