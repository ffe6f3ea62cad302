namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// PairingFacade of the app.
/// </summary>
public class PairingFacade : IPairingFacade
{
}
