/*
 * Contract for legal texts: fetching operational, data-collection, privacy and terms texts by
 * culture, listing available languages, and keeping, per feature, the data-collection text a user
 * consented to.
 */
namespace Component.Consent.Abstraction.Services;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Models;

public interface IConsentTextService
{
    event EventHandler<ConsentedTextVersionChangedEventArgs> ConsentedTextVersionChanged;

    Task<LegalTextElement> GetOperationalConsentText(string featurekey);

    Task<LegalTextElement> GetOperationalConsentText(string featurekey, CultureInfo cultureInfo);

    Task<LegalTextElement> GetPrivacyNoticeLegalText(CultureInfo cultureInfo);

    Task<LegalTextElement> GetTermsAndConditionLegalText(CultureInfo cultureInfo);

    Task<LegalTextElement> GetDataCollectionConsentText(string featurekey, CultureInfo cultureInfo);

    Task<IEnumerable<string>> GetAllSupportedLanguages(string featurekey);

    Task<IEnumerable<CultureInfo>> GetAllOperationalConsentLanguages();

    Task<CultureInfo> GetUserSelectedCulture();

    Task<LegalTextElement> RetrieveConsentedDataCollectionText(string featurekey);

    Task SaveConsentedDataCollectionText(string featurekey, LegalTextElement consentedText);

    Task ClearConsentedDataCollectionText(string featurekey);

    /// <summary>
    /// Watches the listed feature keys for version changes in consented text, which are reported
    /// through ConsentedTextVersionChanged with the old and new versions.
    /// </summary>
    void StartTrackingConsentedTextVersionChange(params string[] featureKeys);
}
