namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// DraladexPairingService of the app.
/// </summary>
public class DraladexPairingService : IDraladexPairingService
{
}
