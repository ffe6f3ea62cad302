using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Temporary mode rows of one fake hearing system.
/// </summary>
internal class ThisRepository : FeatureRepository<ThisEntity, TemporaryHearingInstrumentSetting>, IThisRepository
{
    public ThisRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected override bool IsSupported(IsSupportedEntity supportMatrix) => supportMatrix.TempHearingAidSettingsSupported;

    protected override TemporaryHearingInstrumentSetting Read(ThisEntity entity) => entity.Setting;

    protected override void Write(ThisEntity entity, TemporaryHearingInstrumentSetting value) => entity.Setting = value;

    public Task<ModeLimitations> CanBeEnabledAsync(Side side) => ReadAsync(side, entity => entity.Limitations);
}
