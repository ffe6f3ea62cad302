/*
 * Entry point for passing a received app link string on for handling.
 */
using System.Threading.Tasks;

namespace DRALADEX.Maui.AppLink
{
    internal interface IAppLinkService
    {
        Task HandleAppLinkRequest(string dataString);
    }
}
