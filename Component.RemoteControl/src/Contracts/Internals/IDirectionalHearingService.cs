using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Decides whether directional hearing can be offered for a program.
/// </summary>
internal interface IDirectionalHearingService
{
    /// <summary>
    /// Whether directional hearing can be offered for the program.
    /// </summary>
    Task<bool> IsDirectionalHearingSupported(ProgramId programId);
}
