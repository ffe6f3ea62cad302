using System.Threading.Tasks;
using RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

/// <summary>
/// Headset mode of each side and whether a call is streamed to it.
/// </summary>
public interface IHeadsetModeRepository : ISwitchRepository<IHeadsetModeExtension>
{
    /// <summary>
    /// Whether a call is streamed to the side right now.
    /// </summary>
    Task<bool> IsStreamingActiveAsync(Side side);
}
