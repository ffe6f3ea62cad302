using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Contracts;

/// <summary>
/// Implemented by the app: logs in again with the stored credentials.
/// </summary>
public interface IKeepExistingConnectionService
{
    Task<TelecareConnectionState> StayConnected();
}
