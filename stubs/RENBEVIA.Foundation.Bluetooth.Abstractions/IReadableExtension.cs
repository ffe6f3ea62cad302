// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// A feature with one value per side.
    /// </summary>
    public interface IReadableExtension<T> : IExtension
    {
        /// <summary>
        /// Reads the value of one side.
        /// </summary>
        ValueTask<T> GetAsync(Side side, CancellationToken cancellationToken = default);
    }
}
