namespace Component.Telecare.AsyncRemoteFitting.Interfaces;

/// <summary>
/// Reads claims from a JWT.
/// </summary>
public interface IJwtTokenHandlerService
{
    /// <summary>
    /// The value of the claim, or null when the token has none.
    /// </summary>
    string? GetClaimValueFromToken(string jwtToken, string claimType);
}
