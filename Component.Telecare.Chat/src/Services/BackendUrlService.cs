/*
 * Holds the backend base address for the configured environment and builds the chat and equalizer
 * endpoint URLs from it under the /api prefix. The base address is read without awaiting at
 * construction and is replaced whenever a configuration change carries an environment value.
 */
using Component.Contracts;
using Component.Contracts.Models;
using System.Collections.Generic;
using AsyncAwaitBestPractices;
using System.Threading.Tasks;
using Component.Telecare.Chat.Services.Interfaces;

namespace Component.Telecare.Chat.Services
{
    public class BackendUrlService : IBackendUrlService
    {
        private const string ApiVersion = "/api";

        /// <summary>
        /// Only the Prod, Stg and Dev environments are mapped; any other value makes the indexer in
        /// SetBaseUri throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<Contracts.Models.Environment, string> BaseUrlPerEnvironment = new()
        {
            { Contracts.Models.Environment.Prod, "https://api.remote-tuning.example" },
            { Contracts.Models.Environment.Stg, "https://api.staging.remote-tuning.example" },
            { Contracts.Models.Environment.Dev, "https://api.dev.remote-tuning.example" }
        };
        private readonly IConfigurationService _configurationService;
        public BackendUrlService(IConfigurationService configurationService)
        {
            _configurationService = configurationService;
            _configurationService.ConfigurationChanged += OnConfigurationChanged;
            // Not awaited, so BaseUri may still be null when a URL is first read. Concatenating
            // null yields, for example, ChatUrl "/api/app/chat/messages" with no host.
            EvaluateBaseUri().SafeFireAndForget();
        }
        public string ChatUrl => BaseUri + ApiVersion + "/app/chat/messages";
        public string ChatReadUrl => BaseUri + ApiVersion + "/app/chat/messages/read";
        public string EqualizerSettingsUrl => BaseUri + ApiVersion + "/app/equalizer-settings";
        /// <summary>
        /// Contains a {0} placeholder that the caller must fill with string.Format before use.
        /// </summary>
        public string ApplyEqualizerSettingUrl => BaseUri + ApiVersion + "/app/equalizer-settings/{0}/apply";
        public async Task EvaluateBaseUri() => SetBaseUri(await _configurationService.GetConfiguration<Contracts.Models.Environment>(GlobalConfigurationKeys.Environment));
        public string BaseUri { get; set; }

        private void SetBaseUri(Contracts.Models.Environment environment)
        {
            BaseUri = BaseUrlPerEnvironment[environment];
        }

        private void OnConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
        {
            // Changes that don't carry the environment key leave BaseUri as it is.
            if (e.TryGetValue(GlobalConfigurationKeys.Environment, out Contracts.Models.Environment environment))
            {
                SetBaseUri(environment);
            }
        }
    }
}
