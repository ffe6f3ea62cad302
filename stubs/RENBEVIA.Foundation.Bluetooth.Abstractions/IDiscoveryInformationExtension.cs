// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions
{
    /// <summary>
    /// What discovery found out about the hearing instruments.
    /// </summary>
    public interface IDiscoveryInformationExtension : IExtension
    {
        /// <summary>
        /// Bluetooth address of one side.
        /// </summary>
        string GetAddress(Side side);

        /// <summary>
        /// Brand of one side.
        /// </summary>
        ValueTask<Brand> GetBrandAsync(Side side, CancellationToken cancellationToken = default);

        /// <summary>
        /// Hearing instrument type of one side.
        /// </summary>
        Task<ulong> GetHiTypeAsync(Side side, CancellationToken cancellationToken);

        /// <summary>
        /// Device id of one side.
        /// </summary>
        Guid GetGuid(Side side);

        /// <summary>
        /// Name of one side.
        /// </summary>
        string GetName(Side side);

        /// <summary>
        /// Short name of one side.
        /// </summary>
        string GetShortName(Side side);

        /// <summary>
        /// Id of the partner instrument of one side.
        /// </summary>
        string GetPartnerId(Side side);

        /// <summary>
        /// Serial number of one side.
        /// </summary>
        string GetSerialNumber(Side side);

        /// <summary>
        /// Whether the side's address is valid.
        /// </summary>
        bool IsAddressValid(Side side);

        /// <summary>
        /// Whether the side is fitted as part of a pair.
        /// </summary>
        bool IsConfiguredBinaural(Side side);

        /// <summary>
        /// Whether the side is fitted alone.
        /// </summary>
        bool IsConfiguredMonaural(Side side);
    }
}
