using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Support rows of every fake hearing system, one per side and program.
/// </summary>
internal class IsSupportedRepository : IIsSupportedRepository
{
    private readonly IDatabaseFacade _database;

    public IsSupportedRepository(IDatabaseFacade database)
    {
        _database = database;
    }

    public Task<IsSupportedEntity?> Get(int hearingSystem, Side side, ProgramId program) =>
        _database.FirstOrDefaultAsync<IsSupportedEntity>(x => x.HearingSystem == hearingSystem && x.Side == side && x.Program == program);

    public Task UpdateAsync(object value) => _database.UpdateAsync(value);

    public Task InsertAsync(object value) => _database.InsertAsync(value);
}
