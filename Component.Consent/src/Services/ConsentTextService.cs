/*
 * Supplies consent legal texts and keeps track of the data-collection text a user consented to,
 * per feature key. Operational consent, privacy notice and terms texts come from localization
 * resources and carry fixed versions. Data-collection texts come from a REST API, are cached
 * through the configuration service, and are picked by two-letter language with an English
 * fallback. Stored values are kept apart by configuration keys that combine a shared prefix with
 * the feature key: the cached API response, the consented text, and the time of the last version
 * check. Version tracking refetches at most once per 24 hours, compares major versions, and raises
 * ConsentedTextVersionChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Component.Consent.Constant;
using Component.Consent.Util;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Repositories;
using Component.Consent.Abstraction.Services;
using Component.Consent.Apis;
using Microsoft.Extensions.Logging;

namespace Component.Consent.Services
{
    internal class ConsentTextService : IConsentTextService
    {
        /// <summary>
        /// Prefix shared by the three Create...Key methods; each appends its own suffix and is
        /// paired with the feature key, so every feature gets its own stored values.
        /// </summary>
        private readonly string ConfigurationKeyServiceName = "Component.Consent.ConsentTextService";
        internal readonly ConfigurationKey<CultureInfo> LanguageSelectedKey = new ConfigurationKey<CultureInfo>("Component.Consent.LanguageSelected", "LanguageSelectedKey", null);
        private readonly IRestClientService _restClientService;
        private readonly IConfigurationRepository _configurationRepository;
        private readonly IConfigurationService _configurationService;
        private readonly IInternetConnectivityWatchdog _internetConnectivityWatchdog;
        private readonly ILogger<ConsentTextService> _logger;
        private readonly IFittingCountryService _fittingCountryService;
        private readonly ILocalizationService _localizationService;
        private readonly IDateTimeProvider _dateTimeProvider;

        /// <summary>
        /// Placeholder that UpdateConsentTextForDigitalAssistant replaces with the localized
        /// digital assistant title.
        /// </summary>
        private const string placeHolderToReplace = "{0}";

        // Event declaration
        public event EventHandler<ConsentedTextVersionChangedEventArgs> ConsentedTextVersionChanged;


        /// <summary>
        /// Only stores the dependencies; nothing is called here, so a null dependency shows up only
        /// when a method first uses it.
        /// </summary>
        public ConsentTextService(
            IRestClientService restClientService,
            IConfigurationRepository configurationRepository,
            IConfigurationService configurationService,
            IInternetConnectivityWatchdog internetConnectivityWatchdog,
            ILogger<ConsentTextService> logger,
            IFittingCountryService fittingCountryService,
            ILocalizationService localizationService,
            IDateTimeProvider dateTimeProvider)
        {
            _restClientService = restClientService;
            _configurationRepository = configurationRepository;
            _configurationService = configurationService;
            _internetConnectivityWatchdog = internetConnectivityWatchdog;
            _logger = logger;
            _fittingCountryService = fittingCountryService;
            _localizationService = localizationService;
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Gets all languages supported by the Operational Consent text.
        /// </summary>
        /// <returns>A list of all qualified suported languages</returns>
        public async Task<IEnumerable<CultureInfo>> GetAllOperationalConsentLanguages()
        {
            // Wraps the list in an already completed task, so the await finishes at once and no
            // asynchronous work happens.
            var result = await Task.FromResult(LanguageUtil.OperationalLanguages);
            return result;
        }

        /// <summary>
        /// Gets Operational Consent text.
        /// </summary>
        /// <param name="featurekey">The feature key</param>
        /// <returns>A legal text element containing Operational consent text and title</returns>
        public Task<LegalTextElement> GetOperationalConsentText(string featurekey)
        {
            // Builds the resource key with invariant formatting so the current culture cannot
            // change it; for example, featurekey "DigitalAssistant" gives
            // "DigitalAssistant_OperationConsent_Title". This overload lets the localization
            // service choose the culture.
            var title = _localizationService.GetLocalizedString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_OperationConsent_Title", featurekey));
            var text = _localizationService.GetLocalizedString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_OperationConsent_Text", featurekey));
            // The digital assistant title is looked up with InvariantCulture here, while the
            // returned Language reports the current culture.
            text = UpdateConsentTextForDigitalAssistant(featurekey, CultureInfo.InvariantCulture, text);

            // Operational consent texts always report version "2.0", whatever the resource holds;
            // only data-collection texts take their version from the API.
            return Task.FromResult<LegalTextElement>(new LegalTextElement
            {
                Version = "2.0",
                Title = title,
                Text = text,
                Language = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName // Purposefully not returning InvariantCulture as it is a legal requirement to show in en culture
            });
        }

        public Task<LegalTextElement> GetOperationalConsentText(string featurekey, CultureInfo cultureInfo)
        {
            // Same resource keys as the overload above, but resolved for the culture the caller
            // passes in.
            var title = _localizationService.GetLocalizedStringByExplicitCultureInfo(cultureInfo, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_OperationConsent_Title", featurekey));
            var text = _localizationService.GetLocalizedStringByExplicitCultureInfo(cultureInfo, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_OperationConsent_Text", featurekey));
            text = UpdateConsentTextForDigitalAssistant(featurekey, cultureInfo, text);

            return Task.FromResult<LegalTextElement>(new LegalTextElement
            {
                Version = "2.0",
                Title = title,
                Text = text,
                Language = cultureInfo.TwoLetterISOLanguageName
            });
        }

        /// <summary>
        /// Gets static Privacy notice legal text - at the moment component is able to store consented text for custom text (DataCollection) only
        /// </summary>
        public Task<LegalTextElement> GetPrivacyNoticeLegalText(CultureInfo cultureInfo)
        {
            // Privacy notice and terms texts are fixed resources with version "1.0"; they are not
            // fetched or cached.
            var title = _localizationService.GetLocalizedStringByExplicitCultureInfo(cultureInfo, "PrivacyNoticeLegalTextTitle");
            var text = _localizationService.GetLocalizedStringByExplicitCultureInfo(cultureInfo, "PrivacyNoticeLegalText");

            return Task.FromResult<LegalTextElement>(new LegalTextElement
            {
                Version = "1.0",
                Title = title,
                Text = text,
                Language = cultureInfo.TwoLetterISOLanguageName
            });
        }

        /// <summary>
        /// Gets static terms & conditions texts - at the moment component is able to store consented text for custom text (DataCollection) only
        /// </summary>
        public Task<LegalTextElement> GetTermsAndConditionLegalText(CultureInfo cultureInfo)
        {
            var title = _localizationService.GetLocalizedStringByExplicitCultureInfo(cultureInfo, "TermsAndConditionsLegalTitle");
            var text = _localizationService.GetLocalizedStringByExplicitCultureInfo(cultureInfo, "TermsAndConditionsLegalText");

            return Task.FromResult<LegalTextElement>(new LegalTextElement
            {
                Version = "1.0",
                Title = title,
                Text = text,
                Language = cultureInfo.TwoLetterISOLanguageName
            });
        }
        
        /// <summary>
        /// This method returns collection of all 2-letter language names which are supported by the component.
        /// </summary>
        /// <param name="featurekey"></param>
        /// <returns>Collection of supported language names</returns>
        public async Task<IEnumerable<string>> GetAllSupportedLanguages(string featurekey)
        {
            // featurekey is ignored, so every feature gets the same list: the two-letter names of
            // the operational consent languages.
            var langauges= await GetAllOperationalConsentLanguages();
            return langauges.Select(x => x.TwoLetterISOLanguageName);
        }

        public async Task<LegalTextElement> GetDataCollectionConsentText(string featurekey, CultureInfo cultureInfo)
        {
            // Cache first. The stored response is read only to test whether one exists; the
            // language lookup below reads it a second time.
            var storedResponse = await GetStoredApiResponse(featurekey);
            if (storedResponse != null)
            {
                // If the cached response has no element for this language, the code goes on to the
                // API call instead of falling back to English from the cache.
                var result = await RetrieveDataCollectionTextFromDatabase(featurekey, cultureInfo.TwoLetterISOLanguageName);
                if (result != null)
                {
                    result.Text = UpdateConsentTextForDigitalAssistant(featurekey, cultureInfo, result.Text);
                    return result;
                }
            }

            // Returns null when offline. Together with a cache miss, the whole method then returns
            // null.
            var response = await GetApiResponse(featurekey);

            if (response?.LegalTextElements()?.Length > 0)
            {
                // Stores the fresh response under the same key that GetApiResponse has already
                // written for a non-empty reply.
                await _configurationService.SetConfiguration(CreateDataCollectionTextConfigurationKey(featurekey), response);

                // Matches only on the two-letter name, so a culture such as "de-CH" selects the
                // element whose Language is "de".
                var latestLegalText = response?.LegalTextElements()?.FirstOrDefault(x => x.Language == cultureInfo.TwoLetterISOLanguageName);
                if (latestLegalText != null)
                {
                    latestLegalText.Text = UpdateConsentTextForDigitalAssistant(featurekey, cultureInfo, latestLegalText.Text);
                    return latestLegalText;
                }
                else
                {
                    // The English fallback is returned as it is, without the placeholder
                    // replacement, and is null when the response has no "en" element.
                    return response.LegalTextElements().FirstOrDefault(x => x.Language == "en");
                }
            }

            return null;
        }

        public async Task<LegalTextElement> GetDataCollectionConsentText(string featurekey)
        {
            // Uses CurrentCulture (the formatting culture), whereas GetPhoneCulture uses
            // CurrentUICulture.
            var phoneCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            var supportedLanguages = await GetAllSupportedLanguages(featurekey);
            // Support is checked against the operational consent language list, not against the
            // languages the API response contains.
            bool languageSupportedByTheAPI = supportedLanguages.Contains(phoneCulture.TwoLetterISOLanguageName);

            if (languageSupportedByTheAPI)
            {
                return await GetDataCollectionConsentText(featurekey, phoneCulture);
            }

            // Unsupported languages fall back to an "en" culture, which the overload above then
            // looks up in the cache or the API.
            return await GetDataCollectionConsentText(featurekey, new CultureInfo("en"));
        }

        public async Task ClearConsentedDataCollectionText(string featurekey)
        {
            var LogPlaceholder = featurekey;
            _logger.LogInformation("Clearing consented DataCollection text for the feature key {LogPlaceholder}", LogPlaceholder);
            // Clearing is done by storing null under the consented-text key, which the tracking
            // loop then treats as "nothing consented".
            await _configurationService.SetConfiguration(CreateConsentedTextConfigurationKey(featurekey), (LegalTextElement)null);
        }

        public async Task<LegalTextElement> RetrieveConsentedDataCollectionText(string featurekey)
        {
            // Returns whatever SaveConsentedDataCollectionText last stored for this feature key,
            // or what the configuration service gives for an unset key.
            return await _configurationService.GetConfiguration(CreateConsentedTextConfigurationKey(featurekey));
        }

        public async Task SaveConsentedDataCollectionText(string featurekey, LegalTextElement consentedText)
        {
            var configurationKey = CreateConsentedTextConfigurationKey(featurekey);
            await _configurationService.SetConfiguration(configurationKey, consentedText);
        }

        /// <summary>
        /// Used by clients to reduce the load on the client calls that effect the battery life.
        /// </summary>
        /// <remarks>
        /// Calling this function will allow the service to check for any version changes for the given service feature keys
        /// and execute the corresponding event with the data.
        /// </remarks>
        /// <param name="featureKeys">FeatureKeys to track. </param>
        public void StartTrackingConsentedTextVersionChange(params string[] featureKeys)
        {
            // The async lambda becomes an async void delegate. This method therefore returns as
            // soon as each lambda reaches its first await, the checks for different features run
            // concurrently, and the caller cannot await them. The try/catch is the only place
            // their exceptions are handled.
            Array.ForEach(featureKeys, async (featureKey) =>
            {
                try
                {
                    // When offline, the feature is skipped silently; nothing is written, so a
                    // later call tries again.
                    if (!(await _internetConnectivityWatchdog.IsInternetConnected()))
                    {
                        return;
                    }

                    var consentedText = await RetrieveConsentedDataCollectionText(featureKey);
                    // Only features with a stored consented text are tracked, because their
                    // version is the one compared.
                    if (consentedText == null)
                    {
                        return;
                    }

                    await CheckAndUpdateVersionAsync(featureKey, consentedText);
                }
                catch (Exception ex)
                {
                    // Catches everything, including a failed Version parse in ProcessTextChange,
                    // so one feature's failure does not affect the others.
                    _logger.LogError(ex, "Exception caught while checking consent text verion change");
                }

            });
        }

        private async Task<LegalTextElement> RetrieveDataCollectionTextFromDatabase(string featureKey, string language)
        {
            // Exact two-letter match; returns null when the language is missing or nothing is
            // cached.
            var values = await RetrieveFromDatabase(featureKey);
            return values.FirstOrDefault(y => y.Language == language);
        }

        private async Task<IEnumerable<LegalTextElement>> RetrieveFromDatabase(string featurekey)
        {
            var response = await GetStoredApiResponse(featurekey);
            if (response == null)
            {
                // Returns an empty sequence instead of null, so the caller's FirstOrDefault simply
                // yields null.
                return Array.Empty<LegalTextElement>();
            }

            return response.LegalTextElements();
        }

        private async Task<DataCollectionTextResponse> GetApiResponse(string featurekey)
        {
            var LogPlaceholder = featurekey;
            // Offline gives null without touching the cache, so an existing cached response is
            // kept.
            if (!(await _internetConnectivityWatchdog.IsInternetConnected()))
            {
                return null;
            }

            _logger.LogInformation("Calling API to get data collection legal text for the feature {LogPlaceholder}", LogPlaceholder);
            // The feature's configuration supplies the ServiceNameLink for the API call. The
            // country code is null when no fitting country is returned.
            var config = await _configurationRepository.Get(featurekey);
            var fittingCountry = await _fittingCountryService.GetFittingCountry();
            var response = await _restClientService.CreateClient<IDataCollectionApi>()
                .GetDataCollectionLegalText(config.ServiceNameLink, fittingCountry?.Alpha2Code);

            // Only non-empty replies are cached, so an empty or null API answer never overwrites a
            // good cached response.
            if (response?.LegalTextElements()?.Length > 0)
            {
                await _configurationService.SetConfiguration(CreateDataCollectionTextConfigurationKey(featurekey), response);
            }

            return response;
        }

        private async Task CheckAndUpdateVersionAsync(string featureKey, LegalTextElement consentedText)
        {
            // Time of the last completed check for this feature; default(DateTime) means no check
            // has been recorded yet.
            var dataCollectionConsentTextUpdatedAt = await _configurationService.GetConfiguration(CreateDataCollectionConsentTextUpdatedAt(featureKey));
            if(dataCollectionConsentTextUpdatedAt != default)
            {
                // Example: last update yesterday 10:00 and now 09:00 gives 23 hours, so the check
                // is skipped; now 11:00 gives 25 hours, so it proceeds.
                var timeSinceUpdated = (_dateTimeProvider.Now - dataCollectionConsentTextUpdatedAt).TotalHours;

                if(timeSinceUpdated <= 24)
                {
                    _logger.LogInformation("Consent text will not be updated as it is updated 24 hours before for the feature: {FeatureKey}", featureKey);
                    return;
                }
            }

            _logger.LogInformation("CheckAndUpdateVersionAsync for the feature: {FeatureKey}", featureKey);
            var response = await GetApiResponse(featureKey);
            // If the API is unreachable or returns nothing, no timestamp is written, so the next
            // tracking call retries immediately.
            if (response?.LegalTextElements()?.Length > 0)
            {
                // Pinned current version with version from API response
                var newText = response.LegalTextElements().FirstOrDefault(x => x.Language == consentedText.Language);

                // ProcessTextChange writes the timestamp itself when newText exists; the write
                // below also covers a null newText, so a vanished language is not retried for 24
                // hours.
                await ProcessTextChange(featureKey, consentedText, newText);
                await _configurationService.SetConfiguration(CreateDataCollectionConsentTextUpdatedAt(featureKey), _dateTimeProvider.Now);
            }
        }

        private async Task ProcessTextChange(string featureKey, LegalTextElement consentedText,
            LegalTextElement newText)
        {
            if (newText != null)
            {
                // System.Version needs at least "major.minor"; a value such as "2" or a null
                // version throws, and the exception reaches the catch in
                // StartTrackingConsentedTextVersionChange.
                var newVersion = new Version(newText.Version);
                var currentVersion = new Version(consentedText.Version);

                // Same major version: the new text replaces the consented one automatically.
                // Different major version: the old consented text stays stored. Example: consented
                // 1.2 and new 1.3 saves 1.3; consented 1.2 and new 2.0 keeps 1.2.
                if (newVersion.Major == currentVersion.Major)
                {
                    await SaveConsentedDataCollectionText(featureKey, newText);
                    _logger.LogInformation(
                        "CheckAndUpdateVersionAsync for the feature: {FeatureKey} and minor version update found hence updated the consented text", featureKey);
                }

                await _configurationService.SetConfiguration(CreateDataCollectionConsentTextUpdatedAt(featureKey), _dateTimeProvider.Now);
                // Raised whenever a new text exists, even if both versions are equal, with the old
                // and new versions as parsed from the strings.
                ConsentedTextVersionChanged?.Invoke(this,
                    new ConsentedTextVersionChangedEventArgs(featureKey, new Version(consentedText.Version),
                        new Version(newText.Version)));
            }
        }

        private async Task<DataCollectionTextResponse> GetStoredApiResponse(string featurekey)
        {
            // Reads the cached API response that GetApiResponse and GetDataCollectionConsentText
            // write under the same key.
            return await _configurationService.GetConfiguration(CreateDataCollectionTextConfigurationKey(featurekey));
        }

        /// <summary>
        /// Three key builders share the ConfigurationKeyServiceName prefix with different suffixes;
        /// the feature key is the second argument, so each feature's values are kept apart.
        /// </summary>
        internal ConfigurationKey<LegalTextElement> CreateConsentedTextConfigurationKey(string featurekey) =>
            new ConfigurationKey<LegalTextElement>(ConfigurationKeyServiceName + ":ConsentedText", featurekey);

        internal ConfigurationKey<DataCollectionTextResponse> CreateDataCollectionTextConfigurationKey(string featurekey) =>
            new ConfigurationKey<DataCollectionTextResponse>(ConfigurationKeyServiceName + ":DataCollectionTextResponse", featurekey);

        /// <summary>
        /// Passes default(DateTime) as the third argument; CheckAndUpdateVersionAsync treats that
        /// value as "never checked".
        /// </summary>
        internal ConfigurationKey<DateTime> CreateDataCollectionConsentTextUpdatedAt(string featurekey) =>
            new ConfigurationKey<DateTime>(ConfigurationKeyServiceName + ":DataCollectionConsentTextUpdatedAt", featurekey, default(DateTime));

        /// <summary>
        /// Returns currently selected culture, returns phone culture if it is not set.
        /// </summary>
        public async Task<CultureInfo> GetUserSelectedCulture()
        {
            // The stored selection may be null or a culture that is not in the operational list.
            var selectedLanguage = await _configurationService.GetConfiguration(ConfigurationKeys.SelectedCultureLanguage);
            // Replaces the stored value with the operational-list culture that has the same
            // two-letter name, or with null when nothing is stored or the language is not in the
            // list.
            selectedLanguage = LanguageUtil.OperationalLanguages.FirstOrDefault(x => x.TwoLetterISOLanguageName == selectedLanguage?.TwoLetterISOLanguageName);

            // Falls back to the phone culture only when the stored selection did not resolve to a
            // supported language.
            selectedLanguage = selectedLanguage ?? await GetPhoneCulture();
            return selectedLanguage;
        }

        private async Task<CultureInfo> GetPhoneCulture()
        {
            // The UI culture decides here, unlike GetDataCollectionConsentText, which uses
            // CurrentCulture.
            var phoneCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            var languageSupportedByTheApp = await GetAllOperationalConsentLanguages();
            if (languageSupportedByTheApp.Any(x => x.TwoLetterISOLanguageName == phoneCulture.TwoLetterISOLanguageName))
            {
                return languageSupportedByTheApp.FirstOrDefault(x => x.TwoLetterISOLanguageName == phoneCulture.TwoLetterISOLanguageName);
            }
            // Falls back to the list's "en" entry; the result is null if the list has no English
            // entry.
            return languageSupportedByTheApp.FirstOrDefault(x => x.TwoLetterISOLanguageName == "en");
        }

        /// <summary>
        /// update consent text if it's a DA operational consent text
        /// workaround: the consent text in the newly downloaded CC 2.0 still use the old structure with "{0}" placeholder
        /// to replace the replacer {0} with the localized digital assistant title in runtime
        /// </summary>
        private string UpdateConsentTextForDigitalAssistant(string featurekey, CultureInfo cultureInfo, string text)
        {
            // Exact, case-sensitive comparison; only the feature key "DigitalAssistant" gets the
            // replacement.
            if (featurekey == "DigitalAssistant")
            {
                var title = _localizationService.GetLocalizedStringByExplicitCultureInfo(cultureInfo, "DigitalAssistant_Title");
                // String.Replace replaces every "{0}" in the text, not just the first one.
                text = text.Replace(placeHolderToReplace, title);
            }
            return text;
        }
    }
}
