/*
 * Repository whose value may be missing, adding per-side checks on readability and support.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories;

public interface IOptionalRepository<T> : IRepository<T>
{
    Task<bool> CanGetAsync(Side side);

    Task<bool> IsSupportedAsync(Side side);
}
