using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions.Base;

/// <summary>
/// Represents a base class for editable controllers.
/// </summary>
/// <typeparam name="T">The type of the controller's value.</typeparam>
/// A controller developer can derive from this class when he needs to implement his own extension.
internal abstract class ProgramDependentExtension<T> : WritableExtension<T>
{
    /// <summary>
    /// Used only to check which program labels apply, not to read or write the extension's value.
    /// </summary>
    private readonly IProgramRepository _programRepository;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="ProgramDependentExtension{T}" /> class.
    /// </summary>
    /// <param name="repository">The repository.</param>
    /// <param name="programRepository">The program repository.</param>
    protected ProgramDependentExtension(IRepository<T> repository,IProgramRepository programRepository)
        : base(repository)
    {
        _programRepository = programRepository;
    }
    
    /// <inheritdoc cref="IsSupportedAsync" />
    public override async ValueTask<bool> IsSupportedAsync(
        Side side,
        ProgramId programId,
        CancellationToken token)
    {
        // The program check runs first and short-circuits, so the repository is asked about
        // support only for a program labelled as applying to all programs.
        return await IsGivenProgramTheUniversalProgram(side, programId) &&
               await base.IsSupportedAsync(side, programId, token);
    }
    
    /// <summary>
    /// Determines whether a program given by <paramref name="programId"/> is a universal program.
    /// </summary>
    /// <param name="side">The side.</param>
    /// <param name="programId">The program identifier.</param>
    /// <returns>true when a program given by <paramref name="programId"/> is a universal program, false otherwise.</returns>
    protected async Task<bool> IsGivenProgramTheUniversalProgram(Side side, ProgramId programId)
    {
        // The check is per side, so the same program can count as universal on one ear and not on
        // the other.
        return await _programRepository.IsLabelAppliedToProgram(ProgramNameLabel.ALL_PROGRAMS, programId, side);
    }
}
