using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.RemoteControl.Services;

/// <summary>
/// CROS and BiCROS instruments of the Bluetooth hearing system.
/// </summary>
internal class CrosVolumeService : BaseService, ICrosVolumeService
{
    public CrosVolumeService(IHearingSystemProvider hearingSystemProvider, ILogger<CrosVolumeService> logger)
        : base(hearingSystemProvider, logger)
    {
    }

    public async Task<bool> IsSupportedAsync()
    {
        if (!HearingSystemProvider.BluetoothAvailable)
        {
            return false;
        }

        var crosVolume = BleHearingSystem.GetExtension<ICrosVolumeExtension>();
        foreach (var side in HearingSystemProvider.Sides)
        {
            if (await crosVolume.IsCrosAsync(side, CancellationToken.None) || await crosVolume.IsBiCrosAsync(side, CancellationToken.None))
            {
                return true;
            }
        }

        return false;
    }
}
