using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Volume rows of one fake hearing system.
/// </summary>
internal class VolumeRepository : SliderRepository<VolumeEntity, IVolume>, IVolumeRepository
{
    public VolumeRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.VolumeSupported;

    protected override void Write(VolumeEntity entity, IVolume value)
    {
        entity.SliderValue = value.SliderValue;
        entity.Percentage = value.Percentage;
    }

    public Task<bool> CanAdjustIndependentlyAsync(Side side) => ReadAsync(side, entity => entity.CanAdjustIndependently);

    public Task<bool> IsDecoupledAsync(Side side) => ReadAsync(side, entity => entity.IsDecoupled);
}
