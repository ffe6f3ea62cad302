// Stand-in for the hearing-aid SDK's BLE plugin RENBEVIA.Plugin.BLE.Abstractions (not served by any registry).
namespace RENBEVIA.Plugin.BLE.Abstractions.Contracts
{
    /// <summary>
    /// The phone's Bluetooth LE adapter.
    /// </summary>
    public interface IBluetoothLE
    {
        /// <summary>
        /// Whether the phone's Bluetooth is switched on.
        /// </summary>
        bool IsOn { get; }
    }
}
