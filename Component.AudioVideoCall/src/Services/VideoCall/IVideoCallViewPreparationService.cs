using Component.AudioVideoCall.Core.Models;

namespace Component.AudioVideoCall.Services.VideoCall
{
    /// <summary>
    /// Represents a service for preparing video call views.
    /// </summary>
    public interface IVideoCallViewPreparationService : IDisposable
    {
        /// <summary>
        /// Gets the result of preparing the video call view asynchronously.
        /// </summary>
        /// <returns>The preparation status of the video call view.</returns>
        Task<PreparationStatus> GetVideoCallViewPreparationResultAsync();

        /// <summary>
        /// Sets the result of preparing the video call view.
        /// </summary>
        /// <param name="preparationStatus">The preparation status of the video call view.</param>
        void SetVideoCallViewPreparationResult(PreparationStatus preparationStatus);

        /// <summary>
        /// Cleans up the video call view preparation.
        /// </summary>
        void CleanupVideoCallViewPreparation();
    }
}
