/*
 * Contract returning an AuthenticationToken through a Task; the optional silent flag defaults to
 * false.
 */
using Component.Contracts.Models;
using System.Threading.Tasks;

namespace Component.Contracts
{
    public interface IAuthenticationTokenProvider
    {
        Task<AuthenticationToken> GetToken(bool silent = false);
    }
}
