using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Contracts;

/// <summary>
/// Implemented by the app: stores the generated login.
/// </summary>
public interface IUserCredentialLocalDataManager
{
    /// <summary>
    /// The stored login, or null when there is none.
    /// </summary>
    Task<UserCredentials?> LoadUserCredential();

    void SaveUserCredential(UserCredentials userCredentials);
}
