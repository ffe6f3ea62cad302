/*
 * Streaming control per side: the streaming volume as a slider, enabling and disabling streaming
 * devices, and reading and setting both the source and the available accessories. Three events
 * carry a SideEventArgs naming the side whose volume, source or device availability changed.
 */
using System;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IStreamingRepository : ISliderRepository<IStreamingVolume>
{
    Task DisableStreamingDeviceAsync(Side side, StreamingDevice streamingDevice);

    Task EnableStreamingDeviceAsync(Side side, StreamingDevice streamingDevice);

    Task<BondedAccessories?> GetAvailableDevices(Side side);

    Task<StreamingSource?> GetStreamingSourceAsync(Side side);

    Task SetStreamingSource(Side side, StreamingSource streamingSource);

    /// <summary>
    /// Sets availability as a phone clip flag plus a count of TV boxes rather than as a list of
    /// devices.
    /// </summary>
    Task SetAvailableDevices(Side side, bool phoneClipAvailable, int numberOfTvBoxes);

    event EventHandler<SideEventArgs> VolumeChanged;

    event EventHandler<SideEventArgs> StreamingSourceChanged;

    event EventHandler<SideEventArgs> DeviceAvailabilityChanged;
}
