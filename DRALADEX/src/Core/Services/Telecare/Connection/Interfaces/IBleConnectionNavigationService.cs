namespace DRALADEX.Core.Services.Telecare.Connection.Interfaces;

/// <summary>
/// BleConnectionNavigationService of the app.
/// </summary>
public interface IBleConnectionNavigationService
{
}
