// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Motion sensor of the hearing instruments.
    /// </summary>
    public interface IMotionExtension : IExtension
    {
        /// <summary>
        /// Whether motion information can be written to one side.
        /// </summary>
        ValueTask<bool> CanWriteInformationAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Whether one side has a motion sensor.
        /// </summary>
        ValueTask<bool> IsMotionSensorAvailableAsync(Side side, CancellationToken cancellationToken = default);
    }
}
