/*
 * Declares BLE support for video calls: setup and cleanup, plus per-side connection state and
 * battery level, each offered both as a change event and as a query.
 */
using Component.AudioVideoCall.Core.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.AudioVideoCall.Services.Ble
{
    public interface IVideoCallBleService
    {
        PairingType PairingType { get; }
        SideType SideType { get; }
        void SetupVideoCallBleServices();
        void CleanUpVideoCallBleServices();
        event Action<BleConnectionState, Side> BleConnectionStateChanged;
        BleConnectionState GetBleConnectionState(Side side);
        event Action<int, Side> HiBatteryLevelChanged;
        /// <summary>
        /// Converts a percentage into a level and takes no side.
        /// </summary>
        HiBatteryLevel GetHiBatteryLevel(int batteryInPercentage);
        Task<int> GetHiBatteryLevelPercentageAsync(Side side);
    }
}
