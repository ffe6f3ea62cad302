/*
 * Resolves the backend base URL from the configured environment and builds the fixed endpoint URLs
 * from it. The constructor subscribes to configuration changes and then starts an unawaited read
 * of the current environment, so the base is set by whichever of these runs last. Until one of
 * them completes, BaseUri is null and each URL property returns only its path.
 */
using Component.Contracts;
using Component.Contracts.Models;
using Component.Telecare.Connection.Services.Interfaces;
using AsyncAwaitBestPractices;
using Environment = Component.Contracts.Models.Environment;

namespace Component.Telecare.Connection.Services;

public class BackendUrlService : IBackendUrlService
{
    /// <summary>
    /// Maps each environment to its backend root; only these three keys exist, so SetBaseUri throws
    /// for any other value.
    /// </summary>
    private static readonly Dictionary<Environment, string> BaseUrlPerEnvironment = new()
    {
        {  Environment.Production, "https://api.production.example" },
        {  Environment.Staging, "https://api.staging.example" },
        {  Environment.Development, "https://api.development.example" }
    };

    private readonly IConfigurationService _configurationService;

    public BackendUrlService(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
        // Subscribing before the initial read means a change raised while that read is pending is
        // still applied.
        _configurationService.ConfigurationChanged += OnConfigurationChanged;

        // Not awaited; an exception from the read goes to SafeFireAndForget instead of out of the
        // constructor.
        EvaluateBaseUri().SafeFireAndForget();
    }

    private void OnConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
    {
        // Only events carrying the environment key change the base; other configuration changes
        // are ignored.
        if (e.TryGetValue(GlobalConfigurationKeys.Environment, out Environment environment))
        {
            SetBaseUri(environment);
        }
    }

    private string BaseUri { get; set; }

    /// <summary>
    /// Each URL is rebuilt on every read, so it always uses the current BaseUri.
    /// </summary>
    public string PracticeInfoUrl => $"{BaseUri}/api/patient/hcp-information-serialnumber";

    public string TelecareLoginSerialNumberUrl => $"{BaseUri}/api/connection/connect/serialnumber";

    public string TelecareWebCodeConnectionUrl => $"{BaseUri}/api/connection/connect";
 

    private async Task EvaluateBaseUri()
    {
        SetBaseUri(await _configurationService.GetConfiguration<Environment>(GlobalConfigurationKeys.Environment));
    }

    private void SetBaseUri(Environment environment)
    {
        BaseUri = BaseUrlPerEnvironment[environment];
    }
}
