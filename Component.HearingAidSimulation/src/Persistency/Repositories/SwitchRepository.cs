using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Rows of a feature each side switches on or off, of one fake hearing system.
/// </summary>
internal class SwitchRepository<TExtension, TEntity> : SideRepository<TEntity>, ISwitchRepository<TExtension>
    where TEntity : SwitchEntity, new()
{
    public SwitchRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    public Task<bool> IsSupportedAsync(Side side) => ReadAsync(side, entity => entity.IsSupported);

    public Task<bool> IsEnabledAsync(Side side) => ReadAsync(side, entity => entity.IsEnabled);

    public Task SetEnabledAsync(Side side, bool enabled) => ChangeAsync(side, entity => entity.IsEnabled = enabled);
}
