namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// DraladexPairingService of the app.
/// </summary>
public interface IDraladexPairingService
{
}
