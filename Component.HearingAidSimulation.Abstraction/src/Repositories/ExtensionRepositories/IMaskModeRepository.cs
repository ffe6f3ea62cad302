/*
 * Repository for the MaskMode value per side, with readability and enable-limit queries and a
 * per-program check on channel gain modification support.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IMaskModeRepository : IRepository<MaskMode>
{
    Task<ModeLimitations> CanBeEnabledAsync(Side side);

    Task<bool> CanGetAsync(Side side);
    Task<bool> IsChannelGainModificationSupportedAsync(Side side, ProgramId programId);
}
