using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Key/value configuration kept in the platform's secure storage.
    /// </summary>
    public interface ISecureConfigurationService
    {
        /// <summary>
        /// The stored value, or the key's default when none is stored.
        /// </summary>
        Task<T> GetConfiguration<T>(ConfigurationKey<T> key);

        /// <summary>
        /// Stores the value under the key.
        /// </summary>
        Task SetConfiguration<T>(ConfigurationKey<T> key, T value);

        /// <summary>
        /// Removes the value; true when one was removed.
        /// </summary>
        Task<bool> RemoveConfiguration<T>(ConfigurationKey<T> key);

        /// <summary>
        /// Removes every value.
        /// </summary>
        Task RemoveAllConfigurations();
    }
}
