using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Contracts;

/// <summary>
/// Implemented by the app: sets the hearing aids up for a new Telecare connection.
/// </summary>
public interface IHearingAidsService
{
    Task<bool> ConfigureHearingDevice(TelecareConnectionWay connectionWay);
}
