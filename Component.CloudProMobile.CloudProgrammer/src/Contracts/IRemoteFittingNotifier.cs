/*
 * Contract for broadcasting remote fitting start and awaited stop to a set of observers.
 */
using System.Threading.Tasks;

namespace Component.CloudProMobile.CloudProgrammer.Contracts
{
    public interface IRemoteFittingNotifier
    {
        void StartRemoteFitting();
        Task StopRemoteFitting();

        void AddObserver(IRemoteFittingObserver observer);
        void RemoveObserver(IRemoteFittingObserver observer);
    }
}
