using Component.Contracts;
using Component.Telecare.DailySatisfaction.Services.Interfaces;
using Environment = Component.Contracts.Models.Environment;

namespace Component.Telecare.DailySatisfaction.Services;

/// <summary>
/// The rating address of the environment set when it is asked for.
/// </summary>
public class BackendUrlService(IConfigurationService configurationService) : IBackendUrlService
{
    private static readonly Dictionary<Environment, string> BaseUrlPerEnvironment = new()
    {
        { Environment.Production, "https://api.remote-tuning.example" },
        { Environment.Staging, "https://api.staging.remote-tuning.example" },
        { Environment.Development, "https://api.dev.remote-tuning.example" }
    };

    public async Task<string> GetRatingUrl()
    {
        var environment = await configurationService.GetConfiguration(GlobalConfigurationKeys.Environment);
        return $"{BaseUrlPerEnvironment[environment]}/api/app/daily-satisfaction/rating";
    }
}
