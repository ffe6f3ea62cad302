using DRALADEX.Core.Services.Telecare.Connection.Interfaces;

namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// BleConnectionNavigationService of the app.
/// </summary>
public class BleConnectionNavigationService : IBleConnectionNavigationService
{
}
