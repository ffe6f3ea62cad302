using Component.Contracts.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Sound balance of the hearing aids.
/// </summary>
internal interface ISoundBalanceService
{
    /// <summary>
    /// Whether the current program of the side has sound balance.
    /// </summary>
    Task<bool> IsSupportedAsync(Side side);

    /// <summary>
    /// Whether any program of the side has sound balance.
    /// </summary>
    Task<bool> IsSupportedInAnyProgram(Side side);

    /// <summary>
    /// Whether the brand offers sound balance.
    /// </summary>
    Task<FeatureStatus> GetSoundBalanceFeatureStatus();
}
