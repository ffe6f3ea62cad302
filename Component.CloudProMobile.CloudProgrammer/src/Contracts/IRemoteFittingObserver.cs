/*
 * Callbacks for remote fitting start and awaited completion.
 */
using System.Threading.Tasks;

namespace Component.CloudProMobile.CloudProgrammer.Contracts
{
    public interface IRemoteFittingObserver
    {
        void OnRemoteFittingStarted();
        Task OnRemoteFittingCompleted();
    }
}
