namespace Component.Consent.Abstraction.Services;

using System.Threading.Tasks;
using Enum;

/// <summary>
/// Stores the user's operational and data-collection consent status per feature key.
/// </summary>
public interface IConsentStatusService
{
    Task<ConsentStatus> GetOperationalConsentStatus(string featureKey);
    Task SetOperationalConsentStatus(string featureKey, ConsentStatus consentStatus);
    Task<ConsentStatus> GetDataCollectionConsentStatus(string featureKey);
    Task SetDataCollectionConsentStatus(string featureKey, ConsentStatus consentStatus);
}
