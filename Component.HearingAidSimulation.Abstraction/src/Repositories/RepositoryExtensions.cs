/*
 * Checks whether a program on one side carries a given name label, asking for the label only after
 * confirming the program exists.
 */
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories;

public static class RepositoryExtensions
{
    public static async Task<bool> IsLabelAppliedToProgram(this IProgramRepository programRepository, ProgramNameLabel label, ProgramId programId, Side side)
    {
        var result = await programRepository.HasProgramAsync(side, programId);

        // For a program the side lacks, the result stays false and GetNameLabelAsync is never
        // called.
        if (result)
            result = await programRepository.GetNameLabelAsync(side, programId) == label;

        return result;
    }
}
