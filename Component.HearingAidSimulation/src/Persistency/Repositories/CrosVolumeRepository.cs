using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// CROS volume rows of one fake hearing system.
/// </summary>
internal class CrosVolumeRepository : SliderRepository<CrosVolumeEntity, ICrosVolume>, ICrosVolumeRepository
{
    public CrosVolumeRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.CrosVolumeSupported;

    protected override void Write(CrosVolumeEntity entity, ICrosVolume value)
    {
        entity.SliderValue = value.SliderValue;
        entity.Percentage = value.Percentage;
    }

    public Task<bool> IsCrosAsync(Side side) => ReadAsync(side, entity => entity.IsCros);

    public Task<bool> IsBiCrosAsync(Side side) => ReadAsync(side, entity => entity.IsBiCros);
}
