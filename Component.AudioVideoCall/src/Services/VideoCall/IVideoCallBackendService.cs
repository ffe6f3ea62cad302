using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Models.LiveSwitch;

namespace Component.AudioVideoCall.Services.VideoCall
{
    /// <summary>
    /// Represents a service for interacting with the VideoCall backend.
    /// </summary>
    public interface IVideoCallBackendService
    {
        /// <summary>
        /// Retrieves HCP details asynchronously from the VideoCall backend.
        /// </summary>
        /// <returns>Details of HCP.</returns>
        Task<HcpDetails> GetHcpDetailsAsync();

        /// <summary>
        /// Retrieves the voip configuration asynchronously from the VideoCall backend.
        /// </summary>
        /// <param name="voipPayload">Payload to get the VOIP configuration.</param>
        /// <returns>Returns the voip configuration in the serialized json format.</returns>
        public Task<T> GetVoipConfigurationAsync<T>(VoipPayload voipPayload) where T : new();

        /// <summary>
        /// Asynchronously retrieves the LiveSwitch token from the VideoCall backend.
        /// </summary>
        /// <param name="voipPayload">Payload to get the LiveSwitch Token.</param>
        /// <param name="liveSwitchTokenRequest">The LiveSwitch Token Request</param>
        /// <returns>A <see cref="Task{LiveSwitchTokenResponse}"/> representing the asynchronous operation. The task result contains the LiveSwitch token response.</returns>
        Task<LiveSwitchTokenResponse> GetLiveSwitchTokenAsync(VoipPayload voipPayload, LiveSwitchTokenRequest liveSwitchTokenRequest);
    }
}
