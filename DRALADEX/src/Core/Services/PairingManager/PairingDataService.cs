namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// PairingDataService of the app.
/// </summary>
public class PairingDataService : IPairingDataService
{
}
