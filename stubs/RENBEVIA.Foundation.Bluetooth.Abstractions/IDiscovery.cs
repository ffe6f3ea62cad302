// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// Finds hearing systems over Bluetooth.
    /// </summary>
    public interface IDiscovery
    {
        /// <summary>
        /// Whether a discovery is running.
        /// </summary>
        bool IsDiscovering { get; }

        /// <summary>
        /// Whether the bonded hearing aids are connected.
        /// </summary>
        [Obsolete("Use AreHearingAidsConnectedAsync instead.")]
        bool AreHearingAidsConnected();

        /// <summary>
        /// Whether the bonded hearing aids are connected.
        /// </summary>
        Task<bool> AreHearingAidsConnectedAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Reports each found or changed hearing system until the discovery ends or is cancelled.
        /// </summary>
        Task DiscoverHearingSystemsAsync(Action<IDiscoveryResult> onDiscoveryResultChanged, CancellationToken cancellationToken);

        /// <summary>
        /// Like DiscoverHearingSystemsAsync, for hearing systems not bonded yet.
        /// </summary>
        Task DiscoverUnbondedHearingSystemsAsync(Action<IDiscoveryResult> onDiscoveryResultChanged, CancellationToken cancellationToken);

        /// <summary>
        /// The bonded hearing system with the given device ids, or null.
        /// </summary>
        Task<IHearingSystem> GetBondedHearingSystemsAsync(Dictionary<Side, Guid> guids, CancellationToken cancellationToken);

        /// <summary>
        /// Whether the device with the id is available.
        /// </summary>
        [Obsolete("Use IsAvailableAsync instead.")]
        bool IsAvailable(Guid guid);

        /// <summary>
        /// Whether the device with the id is available.
        /// </summary>
        Task<bool> IsAvailableAsync(Guid guid, CancellationToken cancellationToken);
    }
}
