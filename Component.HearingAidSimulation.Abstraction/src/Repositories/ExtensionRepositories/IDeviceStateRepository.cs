/*
 * Synchronous per-side connection state: selection flag, connection status, bond state and
 * connection details. Status and details can be updated, while selection and bond state are
 * read-only here.
 */
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using ConnectionStatus = RENBEVIA.Foundation.Bluetooth.Abstractions.Models.ConnectionStatus;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IDeviceStateRepository : IRepository
{
    bool GetIsSelected(Side side);

    ConnectionStatus GetConnectionStatus(Side side);

    BondState GetBondState(Side side);

    ConnectionDetails GetConnectionDetails(Side side);

    void UpdateConnectionStatus(Side side, ConnectionStatus connectionStatus);

    void UpdateConnectionDetails(Side side, ConnectionDetails connectionDetails);
}
