using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Models;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Services;

/// <summary>
/// Audio streaming through the Bluetooth hearing system.
/// </summary>
internal class StreamService : BaseService, IStreamService
{
    public StreamService(IHearingSystemProvider hearingSystemProvider, ILogger<StreamService> logger)
        : base(hearingSystemProvider, logger)
    {
    }

    public async Task<StreamingSource> GetSourceAsync(Side side)
    {
        return await BleHearingSystem.Streaming().GetSourceAsync(side);
    }

    public async Task<BondedAccessories?> GetAvailableDevicesAsync(Side side)
    {
        if (!HearingSystemProvider.BluetoothAvailable)
        {
            return null;
        }

        return await BleHearingSystem.Streaming().GetAvailableDevicesAsync(side);
    }

    public Task EnableStreamingDeviceAsync(StreamingDevice streamingDevice)
    {
        Logger.LogInformation("EnableStreamingDeviceAsync {StreamingDevice}", streamingDevice);
        return BleHearingSystem.Streaming().EnableStreamingDeviceAsync(streamingDevice);
    }

    public Task DisableStreamingDeviceAsync(StreamingDevice streamingDevice)
    {
        Logger.LogInformation("DisableStreamingDeviceAsync {StreamingDevice}", streamingDevice);
        return BleHearingSystem.Streaming().DisableStreamingDeviceAsync(streamingDevice);
    }

    public async Task<IStreamingVolume?> GetVolumeAsync(Side side)
    {
        return await BleHearingSystem.Streaming().GetVolumeAsync(side);
    }

    public async Task<int> GetStreamingVolumeMax(Side side)
    {
        return await BleHearingSystem.Streaming().GetMaximalPositionAsync(side);
    }

    public Task<bool> WriteVolumeAsync(byte volume)
    {
        return BleHearingSystem.Streaming().WriteVolumeAsync(new StreamingVolume(volume));
    }
}
