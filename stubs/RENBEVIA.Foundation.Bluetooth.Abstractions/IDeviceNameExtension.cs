// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Names of the hearing instruments.
    /// </summary>
    public interface IDeviceNameExtension : IExtension
    {
        /// <summary>
        /// Whether the name can be written.
        /// </summary>
        ValueTask<bool> CanWriteAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Name of one side.
        /// </summary>
        ValueTask<string> GetAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Short name of one side.
        /// </summary>
        ValueTask<string> GetShortNameAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Writes the name to the addressed sides; true on success.
        /// </summary>
        Task<bool> WriteAsync(string deviceName, CancellationToken cancellationToken, ReceiverSide receiverSide = ReceiverSide.Both);
    }
}
