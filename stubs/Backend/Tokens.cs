// Stands in for the backends' sign-in: plain tokens issued by the server.
using System.Collections.Concurrent;

namespace Backend;

/// <summary>
/// Tokens the server issued; a request counts as signed in when it carries one as its bearer.
/// </summary>
public static class Tokens
{
    private static readonly ConcurrentDictionary<string, string> Issued = new();

    /// <summary>
    /// Issues a new token for the subject.
    /// </summary>
    public static string Issue(string subject)
    {
        var token = Guid.NewGuid().ToString("N");
        Issued[token] = subject;
        return token;
    }

    /// <summary>
    /// Whether the request's bearer token was issued here.
    /// </summary>
    public static bool IsValid(HttpRequest request)
    {
        var authorization = request.Headers.Authorization.ToString();
        return authorization.StartsWith("Bearer ", StringComparison.Ordinal) && Issued.ContainsKey(authorization["Bearer ".Length..]);
    }
}
