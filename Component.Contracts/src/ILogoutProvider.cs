using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Logs the user out of one sign-in scope.
    /// </summary>
    public interface ILogoutProvider
    {
        Task<AuthenticationResult> Logout();
    }
}
