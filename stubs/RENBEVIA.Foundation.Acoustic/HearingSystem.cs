// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Acoustic (not served by any registry): the acoustic link to the hearing aids is a device.
using RENBEVIA.Foundation.Acoustic.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Acoustic
{
    /// <summary>
    /// An acoustic hearing system known by its ids per side; selecting it marks it selected.
    /// </summary>
    public class HearingSystem(Dictionary<Side, Guid> ids) : IHearingSystem, IDeviceInformationExtension
    {
        /// <summary>
        /// Whether the hearing system is selected.
        /// </summary>
        public bool IsSelected { get; private set; }

        /// <inheritdoc />
        public Side MasterSide => ids.Keys.First();

        /// <inheritdoc />
        public IEnumerable<Side> Sides => ids.Keys;

        /// <inheritdoc />
        public bool HasSide(Side side) => ids.ContainsKey(side);

        /// <inheritdoc />
        public string ToString(Side side) => $"[Acoustic|{side}]";

        /// <inheritdoc />
        public Task<bool> SelectAsync(CancellationToken cancellationToken) => Task.FromResult(IsSelected = true);

        /// <inheritdoc />
        public Task DeselectAsync(CancellationToken cancellationToken) => Task.FromResult(IsSelected = false);

        /// <inheritdoc />
        public IDeviceInformationExtension DeviceInformation() => this;

        /// <inheritdoc />
        public Guid GetGuid(Side side) => ids[side];
    }
}
