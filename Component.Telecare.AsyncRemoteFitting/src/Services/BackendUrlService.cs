/*
 * Holds the backend base address, derives the fitting endpoint templates from it, and switches the
 * base whenever the configured environment changes. The constructor subscribes to configuration
 * changes and starts an unawaited lookup of the current environment. Until that lookup completes,
 * the base keeps its initial value, which equals the Prod entry. Each endpoint property is
 * recomputed on every read, so the templates always reflect the current base.
 */
using Component.Contracts;
using Component.Contracts.Models;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using AsyncAwaitBestPractices;

namespace Component.Telecare.AsyncRemoteFitting.Services
{
    public class BackendUrlService : IBackendUrlService
    {
        public string BaseEndpoint { get; set; } = "https://rtapp-api.cloudapi.example";

        /// <summary>
        /// The doubled braces in the interpolated string produce a literal {0} slot, which
        /// AsyncWebClient later fills with the patient id.
        /// </summary>
        public string DownloadFittingSettingsEndpoint => $"{BaseEndpoint}/api/asyncremotefitting/{{0}}";

        public string UpdateFittingStatusEndpoint => $"{BaseEndpoint}/api/asyncremotefitting/{{0}}";

        public string GetFittingMetaData => $"{BaseEndpoint}/api/asyncRemoteFitting/{{0}}/meta-data";

        private readonly IConfigurationService _configurationService;

        private static readonly Dictionary<Component.Contracts.Models.Environment, string> BaseUrlPerEnvironment =
            new Dictionary<Component.Contracts.Models.Environment, string>
            {
                [Component.Contracts.Models.Environment.Prod] = "https://rtapp-api.cloudapi.example",
                [Component.Contracts.Models.Environment.QA] = "https://rtapp-api.cloudapi-staging.example",
                [Component.Contracts.Models.Environment.Dev] = "https://rtapp-api.cloudapi-dev.example",
            };

        public BackendUrlService(IConfigurationService configurationService)
        {
            _configurationService = configurationService;
            _configurationService.ConfigurationChanged += OnConfigurationChanged;
            EvaluateBaseUri().SafeFireAndForget();
        }

        public async Task EvaluateBaseUri()
        {
            SetBaseUri(
                await _configurationService.GetConfiguration<Component.Contracts.Models.Environment>(
                    GlobalConfigurationKeys.Environment
                )
            );
        }

        private void OnConfigurationChanged(object? sender, ConfigurationChangedEventArgs e)
        {
            if (e.TryGetValue(GlobalConfigurationKeys.Environment, out Component.Contracts.Models.Environment environment))
            {
                SetBaseUri(environment);
            }
        }

        private void SetBaseUri(Component.Contracts.Models.Environment environment)
        {
            // An environment without an entry in the table makes the indexer throw
            // KeyNotFoundException and leaves the base unchanged.
            BaseEndpoint = BaseUrlPerEnvironment[environment];
        }
    }
}
