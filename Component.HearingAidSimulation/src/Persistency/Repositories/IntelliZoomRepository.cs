using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Directional microphone rows of one fake hearing system.
/// </summary>
internal class IntelliZoomRepository : FeatureRepository<IntelliZoomEntity, IntelliZoom>, IRepository<IntelliZoom>
{
    public IntelliZoomRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.IntelliZoomSupported;

    protected override IntelliZoom Read(IntelliZoomEntity entity) => entity.IntelliZoom;

    protected override void Write(IntelliZoomEntity entity, IntelliZoom value) => entity.IntelliZoom = value;
}
