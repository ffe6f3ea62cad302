using Component.Contracts;
using Component.Telecare.Lessons.Services.Interfaces;
using Environment = Component.Contracts.Models.Environment;

namespace Component.Telecare.Lessons.Services;

/// <summary>
/// The lessons addresses of the environment set when they are asked for.
/// </summary>
public class BackendUrlService(IConfigurationService configurationService) : IBackendUrlService
{
    private static readonly Dictionary<Environment, string> BaseUrlPerEnvironment = new()
    {
        { Environment.Production, "https://api.remote-tuning.example" },
        { Environment.Staging, "https://api.staging.remote-tuning.example" },
        { Environment.Development, "https://api.dev.remote-tuning.example" }
    };

    public async Task<string> GetLessonsUrl() => $"{await GetBaseUrl()}/api/app/hearing-lessons";

    public async Task<string> GetRatingUrl() => $"{await GetBaseUrl()}/api/app/hearing-lessons/rating";

    private async Task<string> GetBaseUrl()
    {
        return BaseUrlPerEnvironment[await configurationService.GetConfiguration(GlobalConfigurationKeys.Environment)];
    }
}
