/*
 * Lists and removes the TV streamers paired with the hearing system, and reports whether the
 * feature is available; each call addresses the provider's current master side. The list and
 * remove methods return the provider's tasks directly, so their exceptions reach the caller. The
 * support check turns any failure into false instead.
 */
using DRALADEX.Sidebar.Contracts;
using Component.HearingAidConnection.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Sidebar.Services;

public class TvSoundService : ITvSoundService
{
    private readonly IHearingSystemProvider _hearingSystemProvider;

    public TvSoundService(IHearingSystemProvider hearingSystemProvider)
    {
        _hearingSystemProvider = hearingSystemProvider;
    }

    public Task<IList<TvStreamer>> GetPairedTvSoundDevices() =>
        _hearingSystemProvider.BleHearingSystem.TvStreamer()
            .GetAllTvStreamerAsync(_hearingSystemProvider.MasterSide);

    public Task UnpairTvSoundDevices(TvStreamer tvStreamer) =>
        _hearingSystemProvider.BleHearingSystem.TvStreamer()
            .RemoveTvStreamerAsync(_hearingSystemProvider.MasterSide, tvStreamer);

    public async Task<bool> IsFeatureSupportedAsync()
    {
        try
        {
            var platform = await _hearingSystemProvider.BleHearingSystem.Platform().GetAsync(_hearingSystemProvider.MasterSide);
            // The feature counts as supported only when the master side reports the Marin
            // platform; any other platform gives false.
            return platform == Platform.Marin;
        }
        catch (Exception)
        {
            // Any exception from the platform query is treated as unsupported rather than passed
            // on to the caller.
            return false;
        }
    }
}
