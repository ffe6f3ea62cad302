using System.Text;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Telecare.Connection.Contracts;

namespace DRALADEX.Core.Services.AuthenticationProvider;

/// <summary>
/// The basic credentials of the app's use-case API: the stored user name and password.
/// </summary>
public class DraladexUseCaseApiBasicTokenProvider(IUserCredentialLocalDataManager userCredentialLocalDataManager) : IAuthenticationTokenProvider
{
    /// <summary>
    /// The user name and password as basic credentials; null when none are stored.
    /// </summary>
    public async Task<AuthenticationToken> GetToken(bool silent = false)
    {
        var credentials = await userCredentialLocalDataManager.LoadUserCredential();
        return credentials == null
            ? null
            : new AuthenticationToken { Token = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{credentials.UserName}:{credentials.Password}")) };
    }
}
