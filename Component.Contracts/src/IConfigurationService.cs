using System;
using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// The app's key/value configuration, raising an event on every change.
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>
        /// Raised after a value is set or deleted.
        /// </summary>
        event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

        /// <summary>
        /// The stored value, or the key's default when none is stored.
        /// </summary>
        Task<T> GetConfiguration<T>(ConfigurationKey<T> key);

        /// <summary>
        /// Stores the value under the key.
        /// </summary>
        Task SetConfiguration<T>(ConfigurationKey<T> key, T value);

        /// <summary>
        /// Whether a value is stored under the key.
        /// </summary>
        Task<bool> ContainsConfiguration<T>(ConfigurationKey<T> key);

        /// <summary>
        /// Deletes the value stored under the key.
        /// </summary>
        Task DeleteConfiguration<T>(ConfigurationKey<T> key);
    }
}
