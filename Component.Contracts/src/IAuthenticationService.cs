using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Token, logout and account-deletion providers registered per scope.
    /// </summary>
    public interface IAuthenticationService
    {
        Task RegisterTokenProvider<TTokenProvider>(string scope) where TTokenProvider : IAuthenticationTokenProvider;
        Task<AuthenticationToken> GetToken(string scope, bool silent = false);
        Task RegisterLogoutProvider<T>(string scope) where T : ILogoutProvider;
        Task<AuthenticationResult> Logout(string scope);
        Task RegisterDeleteAccountProvider<T>(string scope) where T : IDeleteAccountProvider;
        Task<AuthenticationResult> DeleteAccount(string scope);
    }
}
