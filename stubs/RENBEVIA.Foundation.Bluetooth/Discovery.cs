// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth discovery (not served by any registry). There is no Bluetooth radio here, so it finds no device.
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth
{
    /// <summary>
    /// Discovery over a Bluetooth radio that finds no hearing system: every scan ends at once without
    /// a result, and no device is bonded, available or connected.
    /// </summary>
    public class Discovery : IDiscovery
    {
        /// <inheritdoc />
        public bool IsDiscovering => false;

        /// <inheritdoc />
        [Obsolete("Use AreHearingAidsConnectedAsync instead.")]
        public bool AreHearingAidsConnected() => false;

        /// <inheritdoc />
        public Task<bool> AreHearingAidsConnectedAsync(CancellationToken cancellationToken) => Task.FromResult(false);

        /// <inheritdoc />
        public Task DiscoverHearingSystemsAsync(Action<IDiscoveryResult> onDiscoveryResultChanged, CancellationToken cancellationToken) =>
            Task.CompletedTask;

        /// <inheritdoc />
        public Task DiscoverUnbondedHearingSystemsAsync(Action<IDiscoveryResult> onDiscoveryResultChanged, CancellationToken cancellationToken) =>
            Task.CompletedTask;

        /// <inheritdoc />
        public Task<IHearingSystem> GetBondedHearingSystemsAsync(Dictionary<Side, Guid> guids, CancellationToken cancellationToken) =>
            Task.FromResult<IHearingSystem>(null);

        /// <inheritdoc />
        [Obsolete("Use IsAvailableAsync instead.")]
        public bool IsAvailable(Guid guid) => false;

        /// <inheritdoc />
        public Task<bool> IsAvailableAsync(Guid guid, CancellationToken cancellationToken) => Task.FromResult(false);
    }
}
