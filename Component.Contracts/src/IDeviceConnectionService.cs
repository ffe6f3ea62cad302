/*
 * Contract for a hearing-aid connection flow: check Bluetooth, discover devices reported to a
 * callback, pair with one discovered device, then read device information.
 */
using Component.Contracts.Models;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Component.Contracts
{
    public interface IDeviceConnectionService
    {
        bool IsBluetoothOn();
        Task DiscoverHearingAids(Action<DiscoveredDeviceDto> deviceDiscoveredCallback);
        /// <summary>
        /// Takes the CancellationTokenSource itself rather than a token, so an implementation can
        /// also cancel it.
        /// </summary>
        Task<PairingResult> PairWithHearingAids(DiscoveredDeviceDto device, CancellationTokenSource cancellationToken);
        Task<DeviceInformationDto> GetDeviceInformation();
    }
}
