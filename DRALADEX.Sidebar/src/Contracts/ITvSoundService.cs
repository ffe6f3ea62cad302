using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace DRALADEX.Sidebar.Contracts;

/// <summary>
/// Contains methods which are related to TvSound.
/// </summary>
public interface ITvSoundService
{
    /// <summary>
    /// Checks device supports TvSound.
    /// </summary>
    Task<bool> IsFeatureSupportedAsync();

    /// <summary>
    /// Gets the list of paired tv sound devices.
    /// </summary>
    Task<IList<TvStreamer>> GetPairedTvSoundDevices();

    /// <summary>
    /// Unpair tv sound devices from device.
    /// </summary>
    /// <param name="tvStreamer">The TV sound device.</param>
    Task UnpairTvSoundDevices(TvStreamer tvStreamer);
}
