using Component.AudioVideoCall.Core.Models;

namespace Component.AudioVideoCall.Services.VideoCall
{
    /// <summary>
    /// Represents the base interface for video call data preparation services.
    /// </summary>
    /// <typeparam name="T">The type of the call arguments.</typeparam>
    public interface IVideoCallDataPreparationServiceBase<T> : IDisposable
    {
        /// <summary>
        /// Cleans up the video call data. Once done call objects will be null.
        /// </summary>
        void CleanupVideoCallDataPreparation();

        /// <summary>
        /// Gets the preparation status.
        /// </summary>
        /// <returns>The preparation status.</returns>
        PreparationStatus GetPreparationStatus();

        /// <summary>
        /// Gets the result of preparing the video call asynchronously.
        /// </summary>
        /// <returns>The preparation status.</returns>
        Task<PreparationStatus> GetPrepareVideoCallResultAsync();

        /// <summary>
        /// Prepares the HCP details asynchronously.
        /// </summary>
        /// <returns>The HCP details.</returns>
        Task<HcpDetails?> PrepareHcpDetailsAsync();

        /// <summary>
        /// Prepares the call arguments for joining a video call.
        /// </summary>
        /// <param name="callArgs">The call arguments.</param>
        /// <returns>The prepared call arguments.</returns>
        T PrepareJoinCallArguments(T callArgs);

        /// <summary>
        /// Prepares the VoIP payload based on the receiving payload.
        /// </summary>
        /// <param name="payload">The payload.</param>
        /// <returns>The prepared VoIP payload.</returns>
        VoipPayload PrepareVoipPayload(string payload);

        /// <summary>
        /// Sets the VoIP configuration asynchronously.
        /// </summary>
        Task SetVoipConfiguration(CancellationToken callCancellationToken);

        /// <summary>
        /// Starts preparing the video call asynchronously.
        /// </summary>
        /// <param name="payload">The payload.</param>
        Task StartPrepareVideoCallAsync(string payload);

        /// <summary>
        /// Stops preparing the video call.
        /// </summary>
        void StopPrepareVideoCall();
    }
}
