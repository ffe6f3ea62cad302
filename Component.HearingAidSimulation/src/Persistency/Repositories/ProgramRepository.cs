using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Program rows of one fake hearing system: the side's settings row holds the current program, and
/// each program of a side has its own row. A program is supported when the side has it.
/// </summary>
internal class ProgramRepository : SideRepository<ProgramSettingsEntity>, IProgramRepository
{
    private readonly IDatabaseFacade _database;
    private readonly HearingSystemEntity _hearingSystem;

    public ProgramRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
        _database = database;
        _hearingSystem = hearingSystem;
    }

    public Task<bool> IsSupportedAsync(Side side, ProgramId programId) => HasProgramAsync(side, programId);

    public Task<ProgramId> GetValue(Side side) => GetCurrentProgramId(side);

    public Task UpdateAsync(Side side, ProgramId value) => ChangeAsync(side, entity => entity.CurrentProgram = value);

    public Task<bool> AreCustomNamesSupportedAsync(Side side) => ReadAsync(side, entity => entity.AreCustomNamesSupported);

    public async Task<string?> GetCustomNameAsync(Side side, ProgramId programId) => (await QueryProgram(side, programId))?.CustomName;

    public async Task<ProgramNameLabel> GetNameLabelAsync(Side side, ProgramId programId) => (await QueryProgram(side, programId)).NameLabel;

    public Task<int> GetNumberOfProgramsAsync(Side side) =>
        _database.CountAsync<ProgramEntity>(x => x.HearingSystem == _hearingSystem.Id && x.Side == side);

    public async Task<bool> HasProgramAsync(Side side, ProgramId programId) => await QueryProgram(side, programId) is not null;

    public async Task<bool> IsSelectableAsync(Side side, ProgramId programId) => (await QueryProgram(side, programId))?.IsSelectable == true;

    public async Task<bool> WriteCustomNameAsync(Side side, string programName, ProgramId programId)
    {
        var program = await QueryProgram(side, programId);
        if (program is null || !await AreCustomNamesSupportedAsync(side))
        {
            return false;
        }

        program.CustomName = programName;
        await UpdateAsync(program);
        return true;
    }

    public Task<ProgramId> GetCurrentProgramId(Side side) => ReadAsync(side, entity => entity.CurrentProgram);

    private Task<ProgramEntity?> QueryProgram(Side side, ProgramId programId) =>
        _database.FirstOrDefaultAsync<ProgramEntity>(x => x.HearingSystem == _hearingSystem.Id && x.Side == side && x.Program == programId);
}
