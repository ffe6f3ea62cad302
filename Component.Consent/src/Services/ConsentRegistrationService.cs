/*
 * Stores and removes consent configurations under a feature key through the configuration
 * repository, and reports the outcome as a bool instead of throwing. Each method catches only
 * ArgumentException, logs it with the feature key, and returns false.
 */
using System;
using System.Threading.Tasks;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Repositories;
using Microsoft.Extensions.Logging;

namespace Component.Consent.Services;

internal class ConsentRegistrationService : IConsentRegistrationService
{
    private readonly IConfigurationRepository _configurationRepository;
    private readonly ILogger<ConsentRegistrationService> _logger;

    public ConsentRegistrationService(IConfigurationRepository configurationRepository, ILogger<ConsentRegistrationService> logger)
    {
        _logger = logger;
        _configurationRepository = configurationRepository;
    }

    public async Task<bool> Register(string featureKey, IConsentConfiguration consentConfiguration)
    {
        // Only ArgumentException becomes false here, and any other exception from the repository
        // reaches the caller, so a true result means the repository call completed without
        // throwing.
        try
        {
            await _configurationRepository.InsertOrUpdate(featureKey, consentConfiguration);
            return true;
        }
        catch (ArgumentException e)
        {
            _logger.LogError($"Exception ocurred in Registering consent {featureKey} - {e.Message}");
            return false;
        }
    }

    public async Task<bool> DeRegister(string featureKey)
    {
        try
        {
            // Same pattern as Register: an ArgumentException is logged and turned into false,
            // while other exceptions propagate.
            await _configurationRepository.Delete(featureKey);
            return true;
        }
        catch (ArgumentException e)
        {
            _logger.LogError($"Exception ocurred in DeRegistering consent {featureKey} - {e.Message}");
            return false;
        }
    }
}
