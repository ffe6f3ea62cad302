namespace Component.Core.MAUI.Wrappers.SecureStorageWrapper;

/// <summary>
/// The platform's secure storage, as strings by key.
/// </summary>
public interface ISecureStorageWrapper
{
    /// <summary>
    /// The stored value, or null.
    /// </summary>
    Task<string> GetAsync(string key);

    /// <summary>
    /// Stores the value under the key.
    /// </summary>
    Task SetAsync(string key, string value);

    /// <summary>
    /// Removes the value; true when one was removed.
    /// </summary>
    bool Remove(string key);

    /// <summary>
    /// Removes every value.
    /// </summary>
    void RemoveAll();
}
