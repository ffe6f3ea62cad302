using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Firmware version rows of one fake hearing system.
/// </summary>
internal class FirmwareVersionRepository : FeatureRepository<FirmwareVersionEntity, Version>, IRepository<Version>
{
    public FirmwareVersionRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.FirmwareSupported;

    protected override Version Read(FirmwareVersionEntity entity) => Version.Parse(entity.FirmwareVersion);

    protected override void Write(FirmwareVersionEntity entity, Version value) => entity.FirmwareVersion = value.ToString();
}
