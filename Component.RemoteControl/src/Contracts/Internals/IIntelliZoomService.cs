using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Directional microphone setting of the hearing aids.
/// </summary>
internal interface IIntelliZoomService
{
    /// <summary>
    /// Whether the program supports the setting on the side.
    /// </summary>
    Task<bool> IsSupportedAsync(ProgramId programId, Side side);
}
