using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// The single steps of making or reusing a connection.
/// </summary>
public interface IConnectionStepsService
{
    Task<bool> PrepareConnectionFlow(TelecareConnectionWay connectionWay);

    Task<bool> StartCreateNewConnectionFlow(IConnectionWaySpecificStrategy specificStrategy);

    Task<bool> AlreadyConnected();

    Task<bool> CheckIfUserWantsToStayConnected();

    Task<bool> UseExistingConnection(TelecareConnectionWay connectionWay);
}
