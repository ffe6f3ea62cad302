using Component.Contracts;
using Component.Telecare.Connection.Contracts;
using Component.Telecare.Connection.Models;
using Microsoft.Extensions.Logging;

namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// Keeps an existing Telecare connection: logs in again with the stored login through the
/// Telecare token provider.
/// </summary>
public class TelecareConnectionManager : IKeepExistingConnectionService, ITelecareConnectionManager
{
    private const string TelecareScope = "Telecare";

    private readonly IUserCredentialLocalDataManager _userCredentialLocalDataManager;
    private readonly IAuthenticationService _authenticationService;
    private readonly ILogger<TelecareConnectionManager> _logger;

    /// <summary>
    /// Uses the stored login and the app's authentication.
    /// </summary>
    public TelecareConnectionManager(IUserCredentialLocalDataManager userCredentialLocalDataManager,
        IAuthenticationService authenticationService, ILogger<TelecareConnectionManager> logger)
    {
        _userCredentialLocalDataManager = userCredentialLocalDataManager;
        _authenticationService = authenticationService;
        _logger = logger;
    }

    /// <summary>
    /// Success when a login is stored and the Telecare token provider hands out a token for it.
    /// </summary>
    public async Task<TelecareConnectionState> StayConnected()
    {
        if (await _userCredentialLocalDataManager.LoadUserCredential() is null)
        {
            _logger.LogInformation("No stored Telecare login to stay connected with");
            return TelecareConnectionState.Failure;
        }

        var token = await _authenticationService.GetToken(TelecareScope);
        return string.IsNullOrEmpty(token?.Token) ? TelecareConnectionState.Failure : TelecareConnectionState.Success;
    }
}
