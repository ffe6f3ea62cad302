// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Acoustic (not served by any registry): the acoustic link to the hearing aids is a device.
using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Acoustic
{
    /// <summary>
    /// Loads the acoustic hearing system with the given ids per side.
    /// </summary>
    public class HearingSystemFactory : IHearingSystemFactory
    {
        /// <inheritdoc />
        public Task<IHearingSystem> LoadAsync(Dictionary<Side, Guid> ids, CancellationToken cancellationToken) =>
            Task.FromResult<IHearingSystem>(new HearingSystem(ids));
    }
}
