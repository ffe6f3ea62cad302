using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Call control rows of one fake hearing system.
/// </summary>
internal class CallControlRepository : FeatureRepository<CallControlEntity, CallControlSupport>, IOptionalRepository<CallControlSupport>
{
    public CallControlRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.CallControlSupported;

    protected override CallControlSupport Read(CallControlEntity entity) => entity.CallControl;

    protected override void Write(CallControlEntity entity, CallControlSupport value) => entity.CallControl = value;

    public Task<bool> CanGetAsync(Side side) => ReadAsync(side, entity => entity.CanGet);

    public Task<bool> IsSupportedAsync(Side side) => ReadAsync(side, entity => entity.IsSupported);
}
