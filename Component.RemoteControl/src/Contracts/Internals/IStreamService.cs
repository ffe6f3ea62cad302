using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Audio streaming to the hearing aids.
/// </summary>
internal interface IStreamService
{
    /// <summary>
    /// The streaming source of one side.
    /// </summary>
    Task<StreamingSource> GetSourceAsync(Side side);

    /// <summary>
    /// The accessories bonded to one side, or null when there is no Bluetooth hearing system.
    /// </summary>
    Task<BondedAccessories?> GetAvailableDevicesAsync(Side side);

    /// <summary>
    /// Starts streaming from the device.
    /// </summary>
    Task EnableStreamingDeviceAsync(StreamingDevice streamingDevice);

    /// <summary>
    /// Stops streaming from the device.
    /// </summary>
    Task DisableStreamingDeviceAsync(StreamingDevice streamingDevice);

    /// <summary>
    /// The streaming volume of one side.
    /// </summary>
    Task<IStreamingVolume?> GetVolumeAsync(Side side);

    /// <summary>
    /// The highest streaming volume of one side.
    /// </summary>
    Task<int> GetStreamingVolumeMax(Side side);

    /// <summary>
    /// Writes the streaming volume to both sides; true on success.
    /// </summary>
    Task<bool> WriteVolumeAsync(byte volume);
}
