// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// A writable feature set through a slider.
    /// </summary>
    public interface ISliderExtension<T> : IWritableExtension<T>
    {
        /// <summary>
        /// Highest slider position of one side.
        /// </summary>
        ValueTask<int> GetMaximalPositionAsync(Side side, CancellationToken cancellationToken);
    }
}
