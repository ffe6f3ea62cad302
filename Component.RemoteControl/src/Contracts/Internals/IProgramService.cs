using Component.RemoteControl.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Hearing programs: the current one, switching, and the names the user gave them.
/// </summary>
internal interface IProgramService
{
    /// <summary>
    /// The stored programs.
    /// </summary>
    IEnumerable<ProgramListModel> Programs { get; }

    /// <summary>
    /// Raised after the user switched the program.
    /// </summary>
    event EventHandler<ProgramInfoChangedArgs> ProgramChangedByUser;

    /// <summary>
    /// The current program of one side.
    /// </summary>
    Task<ProgramId> GetCurrentProgramIdAsync(Side side);

    /// <summary>
    /// Switches the hearing aids to the program; true on success.
    /// </summary>
    Task<bool> WriteAsync(ProgramId programId);

    /// <summary>
    /// The stored row of the current program, or null when there is none.
    /// </summary>
    Task<Program?> GetCurrentProgram();

    /// <summary>
    /// Stores the program row.
    /// </summary>
    void UpdatePrograms(Program program);
}
