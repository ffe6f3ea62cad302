/*
 * Slider-style repository for the Cros volume, adding per-side checks for whether a side is Cros
 * or BiCros.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface ICrosVolumeRepository : ISliderRepository<ICrosVolume>
{
    Task<bool> IsCrosAsync(Side side);

    Task<bool> IsBiCrosAsync(Side side);
}
