namespace DRALADEX.Core.Services.ConsentActivationProvider;

/// <summary>
/// TelecareConsentDeletionSafeGuardService of the app.
/// </summary>
public class TelecareConsentDeletionSafeGuardService : IDraladexConsentManager
{
}
