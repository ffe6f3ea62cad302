namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// DraladexUnpairingService of the app.
/// </summary>
public interface IDraladexUnpairingService
{
}
