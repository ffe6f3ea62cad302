using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using System.Text.Json;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Motion sensor rows of one fake hearing system.
/// </summary>
internal class MotionRepository : SideRepository<MotionEntity>, IMotionRepository
{
    public MotionRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    public Task<bool> CanWriteInformationAsync(Side side) => ReadAsync(side, entity => entity.CanWriteInformation);

    public Task<bool> IsMotionSensorAvailableAsync(Side side) => ReadAsync(side, entity => entity.IsMotionSensorAvailable);

    public Task WriteMotionInformationAsync(Side side, MotionInformation motionInformation) =>
        ChangeAsync(side, entity => entity.MotionInformation = JsonSerializer.Serialize(motionInformation));
}
