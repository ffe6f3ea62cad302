using System.Security.Cryptography;
using System.Text;

namespace Component.Telecare.Connection.Extensions;

/// <summary>
/// String helpers of the connection flow.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// The SHA-256 hash as lower-case hex; a blank value stays as it is.
    /// </summary>
    public static string ToHashedValue(this string value)
    {
        return string.IsNullOrWhiteSpace(value)
            ? value
            : Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(value)));
    }
}
