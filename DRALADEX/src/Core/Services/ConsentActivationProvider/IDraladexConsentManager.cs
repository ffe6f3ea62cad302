namespace DRALADEX.Core.Services.ConsentActivationProvider;

/// <summary>
/// DraladexConsentManager of the app.
/// </summary>
public interface IDraladexConsentManager
{
}
