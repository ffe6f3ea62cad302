// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// The four-band equalizer of a Bluetooth hearing system.
    /// </summary>
    public interface IFourBandEqualizerExtension : IExtension
    {
        /// <summary>
        /// Writes the band gains to the hearing aids.
        /// </summary>
        Task WriteAsync(EqualizerBands equalizerBands, CancellationToken cancellationToken);
    }
}
