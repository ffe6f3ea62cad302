namespace DRALADEX.Core.Helpers;

/// <summary>
/// Encodes the app's stored data with the key it is built with.
/// </summary>
public class CryptoEncoder(string key) : ICryptoEncoder
{
    /// <summary>
    /// The key the data is encoded with.
    /// </summary>
    protected string Key { get; } = key;
}
