// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Acoustic.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Acoustic.Abstractions
{
    /// <summary>
    /// A hearing system reached over the acoustic link.
    /// </summary>
    public interface IHearingSystem
    {
        /// <summary>
        /// Side that leads the system.
        /// </summary>
        Side MasterSide { get; }

        /// <summary>
        /// Sides the system has.
        /// </summary>
        IEnumerable<Side> Sides { get; }

        /// <summary>
        /// Whether the system has the side.
        /// </summary>
        bool HasSide(Side side);

        /// <summary>
        /// Text that names the system for one side.
        /// </summary>
        string ToString(Side side);

        /// <summary>
        /// Selects the system; true on success.
        /// </summary>
        Task<bool> SelectAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Deselects the system.
        /// </summary>
        Task DeselectAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Device information of the system.
        /// </summary>
        IDeviceInformationExtension DeviceInformation();

        /// <summary>
        /// Volume of the system; a system without volume control over the acoustic link refuses.
        /// </summary>
        IVolumeExtension Volume() => throw new NotSupportedException("This acoustic hearing system has no volume control.");

        /// <summary>
        /// Four-band equalizer of the system; a system without one over the acoustic link refuses.
        /// </summary>
        IFourBandEqualizerExtension FourBandEqualizer() => throw new NotSupportedException("This acoustic hearing system has no four-band equalizer.");

        /// <summary>
        /// The flight mode feature; throws when the system has none.
        /// </summary>
        IFlightModeExtension FlightMode() => throw new NotSupportedException("This acoustic hearing system has no flight mode.");
    }
}
