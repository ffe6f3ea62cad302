// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth (not served by any registry): the phone's Bluetooth radio is a device.
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace RENBEVIA.Foundation.Bluetooth
{
    /// <summary>
    /// The phone's Bluetooth adapter, answering from its own state: available and on unless the host or a test switches it.
    /// </summary>
    public class Adapter : IAdapter
    {
        /// <summary>
        /// Whether the phone's Bluetooth is switched on.
        /// </summary>
        public static bool IsOn { get; set; } = true;

        /// <inheritdoc />
        public bool BluetoothAvailable => true;

        /// <inheritdoc />
        public Task<bool> IsBluetoothTurnedOnAsync(CancellationToken cancellationToken = default) => Task.FromResult(IsOn);
    }
}
