using System.Collections.Generic;
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

/// <summary>
/// The TV streamers each side is bonded with, by name.
/// </summary>
public interface ITvStreamerRepository : IRepository
{
    /// <summary>
    /// Names of the TV streamers bonded with the side.
    /// </summary>
    Task<IList<string>> GetTvStreamersAsync(Side side);

    /// <summary>
    /// Removes the side's bond with the TV streamer of that name.
    /// </summary>
    Task RemoveTvStreamerAsync(Side side, string name);
}
