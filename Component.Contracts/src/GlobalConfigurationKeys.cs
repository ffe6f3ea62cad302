using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Configuration keys shared by every component.
    /// </summary>
    public static class GlobalConfigurationKeys
    {
        /// <summary>
        /// The backend environment; Production when none is stored.
        /// </summary>
        public static readonly ConfigurationKey<Models.Environment> Environment = new("Global", nameof(Environment));
    }
}
