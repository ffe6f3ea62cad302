using Component.Telecare.Connection.Contracts;
using Component.Telecare.Connection.Models;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

namespace DRALADEX.Core.Services.Repositories.Local;

/// <summary>
/// The login generated for the Telecare connection, kept in the configuration row of the app's
/// database.
/// </summary>
public class UserCredentialLocalDataManager : IUserCredentialLocalDataManager
{
    private readonly IFoundationConfigurationRepository _repository;

    public UserCredentialLocalDataManager(IFoundationConfigurationRepository repository)
    {
        _repository = repository;
    }

    /// <inheritdoc />
    public Task<UserCredentials?> LoadUserCredential()
    {
        var configuration = _repository.Get();
        var userCredentials = string.IsNullOrEmpty(configuration?.UserName)
            ? null
            : new UserCredentials { UserName = configuration.UserName, Password = configuration.Password };

        return Task.FromResult(userCredentials);
    }

    /// <inheritdoc />
    public void SaveUserCredential(UserCredentials userCredentials)
    {
        _repository.Update(configuration =>
        {
            configuration.UserName = userCredentials.UserName;
            configuration.Password = userCredentials.Password;
        });
    }
}
