/*
 * Writes one pair of left and right side records for a hearing system, updating existing rows
 * instead of adding duplicates. InsertEntity builds or reuses an entity for each side, lets the
 * subclass fill both through FillEntity, then writes left before right. A side whose record is
 * already stored is reused, so a repeated run takes the update path as long as CountAsync finds
 * the stored Id again.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Abstraction.Creation;

public abstract class EntityCreator<TEntity> : IEntityCreator
  where TEntity : SideEntity, new()
{
    protected IDatabaseFacade DatabaseFacade { get; }
    protected HearingSystemEntity HearingSystemEntity { get; }

    protected EntityCreator(IDatabaseFacade databaseFacade, HearingSystemEntity hearingSystemEntity)
    {
        DatabaseFacade = databaseFacade;
        HearingSystemEntity = hearingSystemEntity;
    }

    public virtual async Task InsertEntity()
    {
        var left = CreateEntity(Side.Left);
        var right = CreateEntity(Side.Right);

        FillEntity(left, right);

        await InsertOrUpdate(left, right);
    }

    protected async Task InsertOrUpdate(SideEntity left, SideEntity right)
    {
        await SideInsertOrUpdate(left);
        await SideInsertOrUpdate(right);
    }

    /// <summary>
    /// Reuses the stored record for this side when one exists, so FillEntity may overwrite values
    /// saved earlier; otherwise it returns a new instance that carries only the hearing system Id
    /// and the side.
    /// </summary>
    protected virtual TEntity CreateEntity(Side side)
    {
        var entity = FindExistingEntity(side);

        if (entity is not null)
            return entity;

        entity = new TEntity
        {
            HearingSystem = HearingSystemEntity.Id,
            Side = side
        };

        return entity;
    }

    /// <summary>
    /// Chooses update or insert by counting TEntity rows with the same Id, so each side costs one
    /// count query followed by one write.
    /// </summary>
    private async Task SideInsertOrUpdate(Entity entity)
    {
        if (await DatabaseFacade.CountAsync<TEntity>(x => x.Id == entity.Id) > 0)
        {
            await DatabaseFacade.UpdateAsync(entity);
        }
        else
        {
            await DatabaseFacade.InsertAsync(entity);
        }
    }

    /// <summary>
    /// Matches on both side and hearing system Id; if several rows match, whichever the facade
    /// returns first is the one reused and updated.
    /// </summary>
    protected virtual TEntity? FindExistingEntity(Side side) =>
        DatabaseFacade.FirstOrDefault<TEntity>(x => x.Side == side && x.HearingSystem == HearingSystemEntity.Id);

    /// <summary>
    /// Receives both sides together, so a subclass can set values that depend on each other before
    /// anything is written.
    /// </summary>
    protected abstract void FillEntity(TEntity left, TEntity right);
}
