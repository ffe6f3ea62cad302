/*
 * Persists the outcome of a successful connection. The tokens, installation id and expiry values
 * from the server response go to the authentication store. The generated username, together with
 * the password chosen by the caller, goes to the local credential store. SaveAppData only logs
 * around SaveUserLoginData, which performs both writes in that order.
 */
using Component.Telecare.Connection.Contracts;
using Component.Telecare.Connection.Models;
using Component.Telecare.Connection.Services.Interfaces;

namespace Component.Telecare.Connection.Services;

public class DataStoreService : IDataStoreService
{
    private readonly IUserCredentialLocalDataManager _userCredentialManager;
    private readonly IStoreAuthenticationInformationService _storeAuthenticationInformationService;
    private readonly ILogger<DataStoreService> _logger;

    public DataStoreService(IUserCredentialLocalDataManager userCredentialManager,
        IStoreAuthenticationInformationService storeAuthenticationInformationService, ILogger<DataStoreService> logger)
    {
        _userCredentialManager = userCredentialManager;
        _storeAuthenticationInformationService = storeAuthenticationInformationService;
        _logger = logger;
    }

    public void SaveAppData(TelecareConnectionWay connectionWay, TelecareConnectionResponseWrapper connectionResponseWrapper, string password)
    {
        _logger.LogTrace($"{LogMessages.TelecareConnectionFlowTrace} {connectionWay}; Method name: SaveAppData START;");
        SaveUserLoginData(connectionResponseWrapper.ConnectionResponse, password);
        _logger.LogTrace($"{LogMessages.TelecareConnectionFlowTrace} {connectionWay}; Method name: SaveAppData END");
    }
    
    /// <summary>
    /// The password comes from the caller because the response carries only the generated username.
    /// The stored pair is what LoadUserCredential later returns when AlreadyConnected is asked.
    /// </summary>
    private void SaveUserLoginData(ConnectionResponse connectionResponse, string password)
    {
        _storeAuthenticationInformationService.StoreAuthenticationInformation(connectionResponse.AuthToken, connectionResponse.RefreshToken,
            connectionResponse.InstallationId, connectionResponse.ExpiresIn, connectionResponse.RefreshTokenExpiresIn);

        var userCredentials = new UserCredentials
        {
            UserName = connectionResponse.GeneratedUsername,
            Password = password,
        };

        _userCredentialManager.SaveUserCredential(userCredentials);
    }
}
