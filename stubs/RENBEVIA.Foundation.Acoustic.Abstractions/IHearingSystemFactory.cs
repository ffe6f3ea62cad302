// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Acoustic.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Acoustic.Abstractions
{
    /// <summary>
    /// Loads acoustic hearing systems.
    /// </summary>
    public interface IHearingSystemFactory
    {
        /// <summary>
        /// Loads the hearing system with the given device ids.
        /// </summary>
        Task<IHearingSystem> LoadAsync(Dictionary<Side, Guid> ids, CancellationToken cancellationToken);
    }
}
