namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// PairingFacade of the app.
/// </summary>
public interface IPairingFacade
{
}
