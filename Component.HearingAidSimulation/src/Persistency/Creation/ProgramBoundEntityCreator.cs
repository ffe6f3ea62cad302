using Component.HearingAidSimulation.Abstraction.Creation;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Creation;

/// <summary>
/// Stores the rows of the fake's one program, the universal one; support rows get every feature
/// switched on.
/// </summary>
internal class ProgramBoundEntityCreator<TEntity> : EntityCreator<TEntity>
    where TEntity : ProgramBoundEntity, new()
{
    public ProgramBoundEntityCreator(IDatabaseFacade databaseFacade, HearingSystemEntity hearingSystemEntity)
        : base(databaseFacade, hearingSystemEntity)
    {
    }

    protected override void FillEntity(TEntity left, TEntity right)
    {
        left.Program = ProgramId.Universal;
        right.Program = ProgramId.Universal;
        if (left is IsSupportedEntity)
        {
            foreach (var flag in typeof(IsSupportedEntity).GetProperties().Where(property => property.PropertyType == typeof(bool)))
            {
                flag.SetValue(left, true);
                flag.SetValue(right, true);
            }
        }
    }
}
