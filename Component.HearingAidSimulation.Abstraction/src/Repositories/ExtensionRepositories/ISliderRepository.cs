/*
 * Repository for a slider-like value that also reports the maximum position per side.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface ISliderRepository<T> : IRepository<T>
{
    Task<int> GetMaximalPositionAsync(Side side);
}
