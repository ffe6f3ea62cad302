using Component.Contracts;
using Component.Contracts.Models;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

namespace DRALADEX.Core.Services.AuthenticationProvider;

/// <summary>
/// The telecare token stored when the app connected to the professional's practice.
/// </summary>
public class TelecareAuthenticationTokenProvider(IFoundationConfigurationRepository foundationConfigurationRepository) : IAuthenticationTokenProvider
{
    /// <summary>
    /// The stored token; null when the app is not connected.
    /// </summary>
    public Task<AuthenticationToken> GetToken(bool silent = false)
    {
        var authToken = foundationConfigurationRepository.Get()?.AuthToken;
        return Task.FromResult(string.IsNullOrEmpty(authToken) ? null : new AuthenticationToken { Token = authToken });
    }
}
