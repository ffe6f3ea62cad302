/*
 * Program data per side: count, presence, selectability, the current program and name labels.
 * Custom names have their own support check, are read as a nullable string and are written through
 * a call that returns a bool result.
 */
using System.Threading.Tasks;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;

public interface IProgramRepository : IRepository<ProgramId>
{
    Task<bool> AreCustomNamesSupportedAsync(Side side);

    Task<string?> GetCustomNameAsync(Side side, ProgramId programId);

    Task<ProgramNameLabel> GetNameLabelAsync(Side side, ProgramId programId);

    Task<int> GetNumberOfProgramsAsync(Side side);

    Task<bool> HasProgramAsync(Side side, ProgramId programId);

    Task<bool> IsSelectableAsync(Side side, ProgramId programId);

    Task<bool> WriteCustomNameAsync(Side side, string programName, ProgramId programId);

    Task<ProgramId> GetCurrentProgramId(Side side);
}
