using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Connection state of one side; the connection details are stored as JSON.
/// </summary>
public class DeviceStateEntity : SideEntity
{
    public bool IsSelected { get; set; }

    public ConnectionStatus ConnectionStatus { get; set; } = ConnectionStatus.Connected;

    public BondState BondState { get; set; } = BondState.Bonded;

    public string ConnectionDetails { get; set; } = "{}";
}
