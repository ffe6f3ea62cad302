using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Deletes the user's account of one sign-in scope.
    /// </summary>
    public interface IDeleteAccountProvider
    {
        Task<AuthenticationResult> DeleteAccount();
    }
}
