/*
 * Switches fake hearing systems on and off, with a cancellable enable step and a cache refresh.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Component.HearingAidSimulation.Abstraction;

public interface IFakeHearingSystemRepository
{
    Task MakeFakesAvailable(CancellationToken cancellationToken);

    void MakeFakesUnavailable();

    Task UpdateHearingSystemCache();
}
