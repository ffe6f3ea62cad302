/*
 * Specializes the slider repository for IVolume values and adds two asynchronous queries, each
 * returning a bool.
 */
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IVolumeRepository : ISliderRepository<IVolume>
{
    /// <summary>
    /// Both queries take a Side and answer for that side only.
    /// </summary>
    Task<bool> CanAdjustIndependentlyAsync(Side side);
    Task<bool> IsDecoupledAsync(Side side);
}
