using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Headset mode rows of one fake hearing system.
/// </summary>
internal class HeadsetModeRepository : SwitchRepository<IHeadsetModeExtension, HeadsetModeEntity>, IHeadsetModeRepository
{
    public HeadsetModeRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    public Task<bool> IsStreamingActiveAsync(Side side) => ReadAsync(side, entity => entity.IsStreamingActive);
}
