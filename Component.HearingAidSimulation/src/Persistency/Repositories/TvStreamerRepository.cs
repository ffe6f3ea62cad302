using System.Text.Json;
using Component.HearingAidSimulation.Abstraction.Entities;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Persistency.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Repositories;

/// <summary>
/// Bonded TV streamer rows of one fake hearing system.
/// </summary>
internal class TvStreamerRepository : SideRepository<TvStreamerEntity>, ITvStreamerRepository
{
    public TvStreamerRepository(IDatabaseFacade database, HearingSystemEntity hearingSystem, IIsSupportedRepository isSupportedRepository)
        : base(database, hearingSystem, isSupportedRepository)
    {
    }

    public Task<IList<string>> GetTvStreamersAsync(Side side) => ReadAsync(side, Names);

    public Task RemoveTvStreamerAsync(Side side, string name) =>
        ChangeAsync(side, entity => entity.TvStreamers = JsonSerializer.Serialize(Names(entity).Where(streamer => streamer != name)));

    private static IList<string> Names(TvStreamerEntity entity) => JsonSerializer.Deserialize<List<string>>(entity.TvStreamers);
}
