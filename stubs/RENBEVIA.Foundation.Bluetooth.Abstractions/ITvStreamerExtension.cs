// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// TV streamers bonded with the hearing instruments.
    /// </summary>
    public interface ITvStreamerExtension : IExtension
    {
        /// <summary>
        /// The TV streamers bonded with one side.
        /// </summary>
        Task<IList<TvStreamer>> GetAllTvStreamerAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Removes the bond of one side with the TV streamer.
        /// </summary>
        Task RemoveTvStreamerAsync(Side side, TvStreamer tvStreamer, CancellationToken cancellationToken = default);
    }
}
