/*
 * Formats error messages as a zero-padded code, an optional HTTP status and the text. Also sets
 * UTF-8 JSON string content on a response.
 */
using System.Net.Http;
using System.Text;
using Component.DataCollection.Models;

namespace Component.DataCollection.Extensions;

/// <summary>
///     Class for extending <see cref="string" />.
/// </summary>
internal static class StringExtension
{
    public static string AsError(this string @this, ErrorCode code, HttpResponseMessage response = null)
    {
        return AsError(@this, (int)code, response);
    }

    public static string AsError(this string @this, int code, HttpResponseMessage response = null)
    {
        // ErrorCode.NoEndpoint (2) gives "E002: ", and with a 404 response the result is "E002:
        // (404|NotFound) text". Codes of three or more digits are not padded.
        string padLeft = code.ToString().PadLeft(3, '0');

        StringBuilder builder = new("E" + padLeft + ": ");
        if (response != null)
            builder.Append($"({(int)response.StatusCode}|{response.StatusCode}) ");

        builder.Append(@this);
        return builder.ToString();
    }

    public static void SetStringContent(this HttpResponseMessage @this, string message)
    {
        // Assigning Content replaces whatever body the response had before.
        @this.Content = new StringContent(message, Encoding.UTF8, "application/json");
    }
}
