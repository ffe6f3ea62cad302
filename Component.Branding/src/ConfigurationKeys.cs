/*
 * Defines the typed configuration keys this component reads, each scoped under the Branding
 * service name.
 */
using Component.Contracts.Models;

namespace Component.Branding
{
    public static class ConfigurationKeys
    {
        private const string ServiceName = "Branding";

        private static ConfigurationKey<T> CreateConfigurationKey<T>(string configName)
        {
            // The default value passed here is null for reference types such as string.
            return new ConfigurationKey<T>(ServiceName, configName, default);
        }

        public static readonly ConfigurationKey<string> SubBrandKey = CreateConfigurationKey<string>("SubBrandKey");
    }
}
