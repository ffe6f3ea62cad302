using Component.Contracts;
using Component.DigitalAssistant.Interfaces;
using Environment = Component.Contracts.Models.Environment;

namespace DRALADEX.Core.Services.DigitalAssistant;

/// <summary>
/// The backend environment of the app's configuration, which the backend address services follow.
/// </summary>
public class EnvironmentHandler : IEnvironmentHandler
{
    private readonly IConfigurationService _configurationService;

    /// <summary>
    /// Creates the handler.
    /// </summary>
    public EnvironmentHandler(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }

    /// <summary>
    /// The configured environment.
    /// </summary>
    public Task<Environment> GetCurrentEnvironment()
    {
        return _configurationService.GetConfiguration(GlobalConfigurationKeys.Environment);
    }

    /// <summary>
    /// Configures <paramref name="environment"/> as the app's environment.
    /// </summary>
    public Task SwitchEnvironment(Environment environment)
    {
        return _configurationService.SetConfiguration(GlobalConfigurationKeys.Environment, environment);
    }
}
