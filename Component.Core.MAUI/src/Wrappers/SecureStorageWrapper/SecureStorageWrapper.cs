using Microsoft.Maui.Storage;

namespace Component.Core.MAUI.Wrappers.SecureStorageWrapper;

/// <summary>
/// Passes through to MAUI's secure storage.
/// </summary>
public class SecureStorageWrapper : ISecureStorageWrapper
{
    private readonly ISecureStorage _secureStorage;

    public SecureStorageWrapper(ISecureStorage secureStorage)
    {
        _secureStorage = secureStorage;
    }

    public Task<string> GetAsync(string key) => _secureStorage.GetAsync(key);

    public Task SetAsync(string key, string value) => _secureStorage.SetAsync(key, value);

    public bool Remove(string key) => _secureStorage.Remove(key);

    public void RemoveAll() => _secureStorage.RemoveAll();
}
