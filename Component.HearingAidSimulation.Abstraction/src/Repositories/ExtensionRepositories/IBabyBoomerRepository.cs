/*
 * Optional per-side repository for the BabyBoomer value, plus a query reporting the limits on
 * enabling that mode.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IBabyBoomerRepository : IOptionalRepository<BabyBoomer>
{
    Task<ModeLimitations> CanBeEnabledAsync(Side side);
}
