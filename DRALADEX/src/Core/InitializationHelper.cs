using System.Globalization;
using Component.Contracts;
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core;

/// <summary>
/// The start-up steps of the app that run once the container is built.
/// </summary>
public class InitializationHelper : IInitializationHelper
{
    private readonly IConfigurationService _configurationService;
    private readonly ICultureInfoService _cultureInfoService;

    public InitializationHelper(IConfigurationService configurationService, ICultureInfoService cultureInfoService)
    {
        _configurationService = configurationService;
        _cultureInfoService = cultureInfoService;
    }

    /// <summary>
    /// The log channels stored in the configuration, or the key's default when none are stored.
    /// </summary>
    public Task<LogChannels> GetLogChannel()
    {
        return _configurationService.GetConfiguration(LogConfigurationKeys.LogChannels);
    }

    /// <summary>
    /// The SDK log keeps its entries in memory and offers no encryption of a stored log, so there
    /// is nothing to hand the app's encoder to.
    /// </summary>
    public void InitializeLogEncryption()
    {
    }

    /// <summary>
    /// Stores the environment key's default when no backend environment is stored; a stored one is
    /// kept.
    /// </summary>
    public void SetDefaultEnvironment()
    {
        var environmentKey = GlobalConfigurationKeys.Environment;
        if (!_configurationService.ContainsConfiguration(environmentKey).GetAwaiter().GetResult())
        {
            _configurationService.SetConfiguration(environmentKey, environmentKey.DefaultValue).GetAwaiter().GetResult();
        }
    }

    /// <summary>
    /// Makes the culture of the culture service the UI culture of the current and of every new
    /// thread.
    /// </summary>
    public void SetLocalization()
    {
        var culture = _cultureInfoService.GetCurrentCulture();
        CultureInfo.CurrentUICulture = culture;
        CultureInfo.DefaultThreadCurrentUICulture = culture;
    }
}
