namespace DRALADEX.Core.Services.PairingManager;

/// <summary>
/// PairingSetupService of the app.
/// </summary>
public class PairingSetupService : IPairingSetupService
{
}
