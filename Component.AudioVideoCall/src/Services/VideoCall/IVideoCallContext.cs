using Component.AudioVideoCall.Core.Models;

namespace Component.AudioVideoCall.Services.VideoCall
{
    /// <summary>
    /// Represents the context for managing video call strategies.
    /// </summary>
    public interface IVideoCallContext : IDisposable
    {
        /// <summary>
        /// Gets the current video call strategy.
        /// </summary>
        IVideoCallStrategy VideoCallStrategy { get; }

        /// <summary>
        /// Sets the video call strategy based on the provided payload.
        /// </summary>
        /// <param name="payload">The payload containing call strategy information.</param>
        /// <returns>The selected video call strategy.</returns>
        IVideoCallStrategy SetStrategy(VoipPayload payload);
    }
}
