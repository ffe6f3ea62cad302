namespace DRALADEX.Core.Services.PairingManager.DisplayDiscoveryResult;

/// <summary>
/// DisplayDiscoveryResultFactory of the app.
/// </summary>
public interface IDisplayDiscoveryResultFactory
{
}
