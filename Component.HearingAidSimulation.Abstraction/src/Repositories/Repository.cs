/*
 * Shared base for per-side repositories of one hearing system. It passes inserts and updates
 * straight to the database facade, and reads the single TEntity row matching the hearing system Id
 * and side, throwing EntityNotFoundException when there is none. Support flags come from
 * IIsSupportedRepository for the same hearing system. Each read rejects Side.Invalid with
 * InvalidSideException before touching storage.
 */
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Persistency.Core;
using RENBEVIA.Foundation.Shared.Abstractions.Exceptions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Repositories;

public abstract class Repository<TEntity>
  where TEntity : SideEntity, new()
{
    private readonly IDatabaseFacade _database;
    private readonly HearingSystemEntity _hearingSystem;
    private readonly IIsSupportedRepository _isSupportedRepository;

    protected Repository(IDatabaseFacade database, HearingSystemEntity hearingSystem,
      IIsSupportedRepository isSupportedRepository)
    {
        _database = database;
        _hearingSystem = hearingSystem;
        _isSupportedRepository = isSupportedRepository;
    }

    public virtual async Task InsertAsync(object entity)
    {
        await _database.InsertAsync(entity);
    }

    public virtual void Update(object value)
    {
        _database.Update(value);
    }

    public virtual async Task UpdateAsync(object value)
    {
        await _database.UpdateAsync(value);
    }

    /// <summary>
    /// A null from the support repository is passed through unchanged, so callers must handle a
    /// missing record themselves.
    /// </summary>
    protected virtual async Task<IsSupportedEntity?> GetSupportMatrix(Side side, ProgramId programId)
    {
        if (side is Side.Invalid)
            throw new InvalidSideException(side);

        return await _isSupportedRepository.Get(_hearingSystem.Id, side, programId);
    }

    protected virtual TEntity QueryEntity(Side side)
    {
        if (side is Side.Invalid)
            throw new InvalidSideException(side);

        // A missing row raises an exception whose message names the full type name of TEntity, the
        // hearing system Id and the side in both numeric and named form.
        return _database.FirstOrDefault<TEntity>(x => x.HearingSystem == _hearingSystem.Id && x.Side == side) ?? throw new EntityNotFoundException($"Could not find Entity '{typeof(TEntity).FullName}' for hearing system id {_hearingSystem.Id}" +
            $"with side = {(int)side} ({side})");
    }

    /// <summary>
    /// Same lookup as QueryEntity but through the facade's async query; both must use the same
    /// filter, or sync and async callers would read different rows.
    /// </summary>
    protected virtual async Task<TEntity> QueryEntityAsync(Side side)
    {
        if (side is Side.Invalid)
            throw new InvalidSideException(side);

        return await _database.FirstOrDefaultAsync<TEntity>(x => x.HearingSystem == _hearingSystem.Id && x.Side == side) ?? throw new EntityNotFoundException($"Could not find Entity '{typeof(TEntity).FullName}' for hearing system id {_hearingSystem.Id}" +
         $"with side = {(int)side} ({side})");
    }
}
