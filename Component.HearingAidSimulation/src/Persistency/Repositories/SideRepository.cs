using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Repository over one row per side of one fake hearing system: reads take a column of the side's
/// row, changes write the whole row back.
/// </summary>
internal abstract class SideRepository<TEntity> : Repository<TEntity>, IRepository
    where TEntity : SideEntity, new()
{
    protected SideRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    protected async Task<TResult> ReadAsync<TResult>(Side side, Func<TEntity, TResult> read) => read(await QueryEntityAsync(side));

    protected async Task ChangeAsync(Side side, Action<TEntity> change)
    {
        var entity = await QueryEntityAsync(side);
        change(entity);
        await UpdateAsync(entity);
    }

    protected void Change(Side side, Action<TEntity> change)
    {
        var entity = QueryEntity(side);
        change(entity);
        Update(entity);
    }
}
