using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// The program the user switched to.
/// </summary>
internal class ProgramInfoChangedArgs(ProgramId programId) : System.EventArgs
{
    /// <summary>
    /// The new program.
    /// </summary>
    public ProgramId ProgramId { get; } = programId;
}
