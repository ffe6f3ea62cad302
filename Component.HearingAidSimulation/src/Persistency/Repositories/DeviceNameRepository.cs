using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Name rows of one fake hearing system.
/// </summary>
internal class DeviceNameRepository : SideRepository<DeviceNameEntity>, IDeviceNameRepository
{
    public DeviceNameRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    public Task<bool> CanWriteAsync(Side side) => ReadAsync(side, entity => entity.CanWrite);

    public Task<string> GetAsync(Side side) => ReadAsync(side, entity => entity.Name);

    public Task<string> GetShortNameAsync(Side side) => ReadAsync(side, entity => entity.ShortName);

    public Task WriteDeviceNameAsync(Side side, string deviceName) => ChangeAsync(side, entity => entity.Name = deviceName);

    public Task WriteDeviceShortNameAsync(Side side, string deviceShortName) => ChangeAsync(side, entity => entity.ShortName = deviceShortName);
}
