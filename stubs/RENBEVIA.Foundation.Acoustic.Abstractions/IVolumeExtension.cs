// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Acoustic.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Acoustic.Abstractions
{
    /// <summary>
    /// Volume of the hearing instruments over the acoustic link.
    /// </summary>
    public interface IVolumeExtension
    {
        /// <summary>
        /// Whether the side's volume can be set apart from the other side.
        /// </summary>
        ValueTask<bool> CanAdjustIndependentlyAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the side's volume is decoupled.
        /// </summary>
        ValueTask<bool> IsDecoupledAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Highest slider position of one side.
        /// </summary>
        ValueTask<int> GetMaximalPositionAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether volume control is supported in the program.
        /// </summary>
        ValueTask<bool> IsSupportedAsync(Side side, ProgramId programId, CancellationToken cancellationToken);

        /// <summary>
        /// Writes the volume to the addressed sides; true on success.
        /// </summary>
        Task<bool> WriteAsync(IVolume volume, CancellationToken cancellationToken, ReceiverSide receiverSide);
    }
}
