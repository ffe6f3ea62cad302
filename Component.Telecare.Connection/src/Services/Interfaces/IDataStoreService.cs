using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// Stores the login data of a new connection.
/// </summary>
public interface IDataStoreService
{
    void SaveAppData(TelecareConnectionWay connectionWay, TelecareConnectionResponseWrapper connectionResponseWrapper, string password);
}
