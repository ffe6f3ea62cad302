// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Acoustic.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Acoustic.Abstractions
{
    /// <summary>
    /// The four-band equalizer of an acoustic hearing system.
    /// </summary>
    public interface IFourBandEqualizerExtension
    {
        /// <summary>
        /// Sends the band gains to the hearing aids as tones.
        /// </summary>
        Task WriteAsync(EqualizerBands equalizerBands, CancellationToken cancellationToken);
    }
}
