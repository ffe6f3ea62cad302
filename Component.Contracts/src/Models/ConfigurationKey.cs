namespace Component.Contracts.Models
{
    /// <summary>
    /// Names one configuration value of type T and its default.
    /// </summary>
    public class ConfigurationKey<T>
    {
        public ConfigurationKey(string serviceName, string configName, T defaultValue = default)
        {
            Id = $"{serviceName}.{configName}";
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// The storage key: service name and config name.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// The value read when none is stored.
        /// </summary>
        public T DefaultValue { get; }
    }
}
