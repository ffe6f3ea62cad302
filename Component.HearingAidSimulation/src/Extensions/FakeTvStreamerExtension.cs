using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions
{
    /// <summary>
    /// TV streamers bonded with a fake hearing system, kept in its stored rows.
    /// </summary>
    internal class FakeTvStreamerExtension : ITvStreamerExtension
    {
        private readonly ITvStreamerRepository _repository;

        public FakeTvStreamerExtension(ITvStreamerRepository repository)
        {
            _repository = repository;
        }

        public async Task<IList<TvStreamer>> GetAllTvStreamerAsync(Side side, CancellationToken cancellationToken = default) =>
            (await _repository.GetTvStreamersAsync(side)).Select(name => new TvStreamer(name)).ToList();

        public Task RemoveTvStreamerAsync(Side side, TvStreamer tvStreamer, CancellationToken cancellationToken = default) =>
            _repository.RemoveTvStreamerAsync(side, tvStreamer.Name);
    }
}
