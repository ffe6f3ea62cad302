/*
 * Extends operational consent with a separate data-collection consent per feature key, which has
 * its own change event, plus bulk reset and Upid-related operations.
 */
namespace Component.Consent.Abstraction;

using System;
using System.Threading.Tasks;
using Enum;
using Models;
using Services;

public interface IConsentService : IOperationalConsentService
{
    /// <summary>
    /// Separate from the inherited ConsentStatusChanged event, so subscribers must pick which
    /// consent kind to observe.
    /// </summary>
    event EventHandler<ConsentStatusChangedEventArgs> DataCollectionConsentStatusChanged;
    
    Task<ConsentStatus> RequestDataCollectionConsentFromUser(string featureKey);
    
    Task<ConsentStatus> ForceRequestDataCollectionConsentFromUser(string featureKey);
    
    Task<ConsentStatus> GetDataCollectionConsentStatus(string featureKey);

    Task UpdateDataCollectionConsent(string featureKey, ConsentStatus consentStatus);
    
    Task ShowDataCollectionConsentNotification(string featureKey);

    Task<bool> IsDataCollectionAllowed(string featureKey);
    
    Task ResetAllConsentStatus();
    
    Task SetConsentedUpid();

    Task ResetConsentForInvalidUpid();
}
