// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Programming service that passes raw frames to the hearing instruments.
    /// </summary>
    public interface ITaltalinProgrammingServiceExtension : IExtension
    {
        /// <summary>
        /// Starts the service on one side.
        /// </summary>
        Task<StartResult> StartAsync(Side side, CancellationToken cancellationToken, bool force);

        /// <summary>
        /// Stops the service on one side.
        /// </summary>
        Task<OpenResult> StopAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Sends a frame to one side and returns its answer.
        /// </summary>
        Task<TaltalinProgrammingResponse> WriteAsync(Side side, TaltalinProgrammingRequest request, CancellationToken cancellationToken);
    }
}
