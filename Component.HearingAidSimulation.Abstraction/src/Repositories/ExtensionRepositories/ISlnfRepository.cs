/*
 * Repository for the Slnf value, adding a per-side check on whether it can be read.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface ISlnfRepository : IRepository<Slnf>
{
    Task<bool> CanGetAsync(Side side);
}
