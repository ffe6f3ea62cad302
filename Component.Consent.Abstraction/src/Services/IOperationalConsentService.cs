namespace Component.Consent.Abstraction.Services;

using Enum;
using Models;
using System;
using System.Threading.Tasks;

/// <summary>
/// Base for IConsentService; every member is per feature key and returns a task, so callers must
/// await it.
/// </summary>
public interface IOperationalConsentService
{
    /// <summary>
    /// One event serves every feature, so handlers must check FeatureKey; old and new status arrive
    /// as settable properties on the args.
    /// </summary>
    event EventHandler<ConsentStatusChangedEventArgs> ConsentStatusChanged;
    
    /// <summary>
    /// Gets a value indicating whether the user consent is required
    /// </summary>
    /// <returns>
    /// Returns true if user consent is required otherwise false
    /// </returns>
    Task<bool> IsConsentRequired(string featureKey);

    /// <summary>
    /// Gets the current status of the consent
    /// </summary>
    /// <returns>
    /// Returns the consent status
    /// </returns>
    Task<ConsentStatus> GetConsentStatus(string featureKey);

    /// <summary>
    /// Updates the user consent data
    /// </summary>
    Task UpdateConsent(string featureKey, ConsentStatus consentStatus);

    /// <summary>
    /// Requests the user consent from the user
    /// </summary>
    /// <returns>
    /// Navigates to consent view and returns the <see cref="ConsentStatus" /> selected by the user
    /// </returns>
    Task<ConsentStatus> RequestConsentFromUser(string featureKey);

    /// <summary>
    /// Requests the user consent from the user irrespective of user consent status.
    /// Can be used when consentview update required along with consent view invoked from consent switch
    /// </summary>
    /// <returns>
    /// Navigates to consent view and returns the <see cref="ConsentStatus" /> selected by the user
    /// </returns>
    Task<ConsentStatus> ForceRequestConsentFromUser(string featureKey);
}
