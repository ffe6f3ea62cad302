/*
 * Specializes the slider repository for ITinnitusVolume values and adds one asynchronous query of
 * decoupling state, asked per side.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface ITinnitusRepository : ISliderRepository<ITinnitusVolume>
{
    Task<bool> IsDecoupledAsync(Side side);
}
