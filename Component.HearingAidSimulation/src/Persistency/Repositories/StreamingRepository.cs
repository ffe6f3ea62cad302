using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Streaming rows of one fake hearing system; every write raises the matching event for its side.
/// </summary>
internal class StreamingRepository : FeatureRepository<StreamingEntity, IStreamingVolume>, IStreamingRepository
{
    public StreamingRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    public event EventHandler<SideEventArgs>? VolumeChanged;

    public event EventHandler<SideEventArgs>? StreamingSourceChanged;

    public event EventHandler<SideEventArgs>? DeviceAvailabilityChanged;

    public Task<int> GetMaximalPositionAsync(Side side) => ReadAsync(side, entity => entity.MaximalPosition);

    public Task DisableStreamingDeviceAsync(Side side, StreamingDevice streamingDevice) =>
        ChangeAndRaise(side, entity => SetEnabled(entity, streamingDevice, false), DeviceAvailabilityChanged);

    public Task EnableStreamingDeviceAsync(Side side, StreamingDevice streamingDevice) =>
        ChangeAndRaise(side, entity => SetEnabled(entity, streamingDevice, true), DeviceAvailabilityChanged);

    public Task<BondedAccessories?> GetAvailableDevices(Side side) => ReadAsync<BondedAccessories?>(side, entity =>
        new BondedAccessories { PhoneClipAvailable = entity.PhoneClipAvailable, NumberOfTvBoxes = entity.NumberOfTvBoxes });

    public Task<StreamingSource?> GetStreamingSourceAsync(Side side) => ReadAsync(side, entity => entity.Source);

    public Task SetStreamingSource(Side side, StreamingSource streamingSource) =>
        ChangeAndRaise(side, entity => entity.Source = streamingSource, StreamingSourceChanged);

    public Task SetAvailableDevices(Side side, bool phoneClipAvailable, int numberOfTvBoxes) =>
        ChangeAndRaise(side, entity =>
        {
            entity.PhoneClipAvailable = phoneClipAvailable;
            entity.NumberOfTvBoxes = numberOfTvBoxes;
        }, DeviceAvailabilityChanged);

    protected override IStreamingVolume Read(StreamingEntity entity) => new UniversalVolume(entity.SliderValue, null);

    public override async Task UpdateAsync(Side side, IStreamingVolume value)
    {
        await base.UpdateAsync(side, value);
        VolumeChanged?.Invoke(this, new SideEventArgs(side));
    }

    protected override void Write(StreamingEntity entity, IStreamingVolume value) => entity.SliderValue = value.SliderValue;

    private static void SetEnabled(StreamingEntity entity, StreamingDevice streamingDevice, bool enabled)
    {
        if (streamingDevice == StreamingDevice.Phone)
        {
            entity.PhoneEnabled = enabled;
        }
        else
        {
            entity.TvEnabled = enabled;
        }
    }

    private async Task ChangeAndRaise(Side side, Action<StreamingEntity> change, EventHandler<SideEventArgs>? changed)
    {
        await ChangeAsync(side, change);
        changed?.Invoke(this, new SideEventArgs(side));
    }
}
