using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Models.LiveSwitch;

namespace Component.AudioVideoCall.Services.LiveSwitch
{
    /// <summary>
    /// Interface for managing LiveSwitch client preparation.
    /// </summary>
    public interface ILiveSwitchClientPreparationService : IDisposable
    {
        /// <summary>
        /// Asynchronously prepares the LiveSwitch client with the provided call arguments and payload.
        /// </summary>
        /// <param name="liveSwitchCallArgs">The LiveSwitch call arguments.</param>
        /// <param name="payload">The VoIP payload.</param>
        Task PrepareClientAsync(LiveSwitchCallArgs liveSwitchCallArgs, VoipPayload payload);

        /// <summary>
        /// Gets the preparation status of the LiveSwitch client.
        /// </summary>
        /// <returns>A task representing the asynchronous operation with the preparation status.</returns>
        Task<PreparationStatus> GetClientPreparationResultAsync();

        /// <summary>
        /// Stops the LiveSwitch client preparation process.
        /// </summary>
        void StopClientPreparation();

        /// <summary>
        /// Cleans up the LiveSwitch client preparation process.
        /// </summary>
        void CleanupClientPreparation();
    }
}
