/*
 * Holds configuration key definitions for the daily satisfaction service. The private factory
 * stamps each key with this service's name.
 */
using Component.Contracts.Models;

namespace Component.Telecare.DailySatisfaction
{
    /// <summary>
    ///     Configuration keys for the daily satisfaction service.
    /// </summary>
    public static class ConfigurationKeys
    {
        private const string ServiceName = "Telecare.DailySatisfaction";

        /// <summary>
        /// The fallback value passed is default(T), which is zero, false or null depending on T.
        /// </summary>
        private static ConfigurationKey<T> CreateConfigurationKey<T>(string configName)
        {
            return new ConfigurationKey<T>(ServiceName, configName, default(T));
        }
    }
}
