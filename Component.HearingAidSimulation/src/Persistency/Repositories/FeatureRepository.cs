using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Repository of a feature with one value per side. The feature is supported in a program when the
/// side has a support row for that program and, where the support row has a column for the feature,
/// that column is set.
/// </summary>
internal abstract class FeatureRepository<TEntity, T> : SideRepository<TEntity>, IRepository<T>
    where TEntity : SideEntity, new()
{
    protected FeatureRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    public async Task<bool> IsSupportedAsync(Side side, ProgramId programId) =>
        await GetSupportMatrix(side, programId) is { } supportMatrix && IsSupported(supportMatrix);

    public Task<T?> GetValue(Side side) => ReadAsync<T?>(side, Read);

    public virtual Task UpdateAsync(Side side, T value) => ChangeAsync(side, entity => Write(entity, value));

    protected virtual bool IsSupported(IsSupportedEntity supportMatrix) => true;

    protected abstract T Read(TEntity entity);

    protected abstract void Write(TEntity entity, T value);
}
