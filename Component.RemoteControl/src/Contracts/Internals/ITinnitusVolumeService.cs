using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Tinnitus noiser of the hearing aids.
/// </summary>
internal interface ITinnitusVolumeService
{
    /// <summary>
    /// Whether the current program of the side has a tinnitus noiser.
    /// </summary>
    Task<bool> IsSupportedAsync(Side side);

    /// <summary>
    /// Whether any program of the side has a tinnitus noiser.
    /// </summary>
    Task<bool> IsSupportedInAnyProgram(Side side);
}
