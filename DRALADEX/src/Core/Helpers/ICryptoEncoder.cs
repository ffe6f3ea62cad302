namespace DRALADEX.Core.Helpers;

/// <summary>
/// CryptoEncoder of the app.
/// </summary>
public interface ICryptoEncoder
{
}
