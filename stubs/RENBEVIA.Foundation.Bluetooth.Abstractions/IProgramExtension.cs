// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Current program of the hearing instruments.
    /// </summary>
    public interface IProgramExtension : IReadableExtension<ProgramId>
    {
        /// <summary>
        /// Switches the addressed sides to the program; true on success.
        /// </summary>
        Task<bool> WriteAsync(ProgramId programId, CancellationToken cancellationToken, ReceiverSide receiverSide);

        /// <summary>
        /// Number of programs of one side.
        /// </summary>
        ValueTask<int> GetNumberOfProgramsAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Whether one side has the program.
        /// </summary>
        ValueTask<bool> HasProgramAsync(Side side, ProgramId programId, CancellationToken cancellationToken = default);
    }
}
