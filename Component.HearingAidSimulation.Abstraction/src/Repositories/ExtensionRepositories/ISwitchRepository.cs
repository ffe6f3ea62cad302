using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

/// <summary>
/// A feature each side switches on or off, told apart by the extension it stands behind.
/// </summary>
public interface ISwitchRepository<TExtension> : IRepository
{
    /// <summary>
    /// Whether the side offers the feature.
    /// </summary>
    Task<bool> IsSupportedAsync(Side side);

    /// <summary>
    /// Whether the feature is on at the side.
    /// </summary>
    Task<bool> IsEnabledAsync(Side side);

    /// <summary>
    /// Switches the feature on or off at the side.
    /// </summary>
    Task SetEnabledAsync(Side side, bool enabled);
}
