using System.Threading.Tasks;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Services;
using Component.Contracts;
using Component.Contracts.Models;

namespace Component.Consent.Services;

/// <summary>
/// Keeps each feature's consent status in the app configuration.
/// </summary>
internal class ConsentStatusService : IConsentStatusService
{
    private const string ConfigurationKeyServiceName = "Component.Consent.ConsentStatusService";
    private readonly IConfigurationService _configurationService;

    public ConsentStatusService(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }

    public Task<ConsentStatus> GetOperationalConsentStatus(string featureKey) =>
        _configurationService.GetConfiguration(CreateOperationalKey(featureKey));

    public Task SetOperationalConsentStatus(string featureKey, ConsentStatus consentStatus) =>
        _configurationService.SetConfiguration(CreateOperationalKey(featureKey), consentStatus);

    public Task<ConsentStatus> GetDataCollectionConsentStatus(string featureKey) =>
        _configurationService.GetConfiguration(CreateDataCollectionKey(featureKey));

    public Task SetDataCollectionConsentStatus(string featureKey, ConsentStatus consentStatus) =>
        _configurationService.SetConfiguration(CreateDataCollectionKey(featureKey), consentStatus);

    private static ConfigurationKey<ConsentStatus> CreateOperationalKey(string featureKey) =>
        new ConfigurationKey<ConsentStatus>(ConfigurationKeyServiceName + ":Operational", featureKey, ConsentStatus.NotRequested);

    private static ConfigurationKey<ConsentStatus> CreateDataCollectionKey(string featureKey) =>
        new ConfigurationKey<ConsentStatus>(ConfigurationKeyServiceName + ":DataCollection", featureKey, ConsentStatus.NotRequested);
}
