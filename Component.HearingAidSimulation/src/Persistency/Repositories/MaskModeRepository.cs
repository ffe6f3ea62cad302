using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Mask mode rows of one fake hearing system.
/// </summary>
internal class MaskModeRepository : FeatureRepository<MaskModeEntity, MaskMode>, IMaskModeRepository
{
    public MaskModeRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.MaskModeSupported;

    protected override MaskMode Read(MaskModeEntity entity) => entity.MaskMode;

    protected override void Write(MaskModeEntity entity, MaskMode value) => entity.MaskMode = value;

    public Task<ModeLimitations> CanBeEnabledAsync(Side side) => ReadAsync(side, entity => entity.Limitations);

    public Task<bool> CanGetAsync(Side side) => ReadAsync(side, entity => entity.CanGet);

    public Task<bool> IsChannelGainModificationSupportedAsync(Side side, ProgramId programId) =>
        ReadAsync(side, entity => entity.IsChannelGainModificationSupported);
}
