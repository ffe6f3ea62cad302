// Stand-in for the hearing-aid SDK's BLE plugin RENBEVIA.Plugin.BLE (not served by any registry): the phone's Bluetooth radio is a device.
using RENBEVIA.Foundation.Bluetooth;
using RENBEVIA.Plugin.BLE.Abstractions.Contracts;

namespace RENBEVIA.Plugin.BLE
{
    /// <summary>
    /// The phone's Bluetooth LE: on as the phone's adapter stand-in is.
    /// </summary>
    public class BluetoothLE : IBluetoothLE
    {
        /// <inheritdoc />
        public bool IsOn => Adapter.IsOn;
    }
}
