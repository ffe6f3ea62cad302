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
/// Connection state rows of one fake hearing system.
/// </summary>
internal class DeviceStateRepository : SideRepository<DeviceStateEntity>, IDeviceStateRepository
{
    public DeviceStateRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    public bool GetIsSelected(Side side) => QueryEntity(side).IsSelected;

    public ConnectionStatus GetConnectionStatus(Side side) => QueryEntity(side).ConnectionStatus;

    public BondState GetBondState(Side side) => QueryEntity(side).BondState;

    public ConnectionDetails GetConnectionDetails(Side side) => JsonSerializer.Deserialize<ConnectionDetails>(QueryEntity(side).ConnectionDetails);

    public void UpdateConnectionStatus(Side side, ConnectionStatus connectionStatus) => Change(side, entity => entity.ConnectionStatus = connectionStatus);

    public void UpdateConnectionDetails(Side side, ConnectionDetails connectionDetails) =>
        Change(side, entity => entity.ConnectionDetails = JsonSerializer.Serialize(connectionDetails));
}
