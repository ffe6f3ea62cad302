// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// A feature whose value can be written.
    /// </summary>
    public interface IWritableExtension<T> : IReadableExtension<T>
    {
        /// <summary>
        /// Writes the value to the addressed sides; true on success.
        /// </summary>
        Task<bool> WriteAsync(T value, CancellationToken cancellationToken, ReceiverSide receiverSide);

        /// <summary>
        /// Whether the feature is supported in the program.
        /// </summary>
        ValueTask<bool> IsSupportedAsync(Side side, ProgramId programId, CancellationToken cancellationToken);
    }
}
