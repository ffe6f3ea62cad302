// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models
{
    /// <summary>
    /// One fit packet: fifteen one-minute packages.
    /// </summary>
    public class FitPacketDto
    {
        /// <summary>
        /// Number of the packet since the hearing instrument started, from 1.
        /// </summary>
        public uint PacketNumber { get; set; }

        /// <summary>
        /// Minute the hearing instrument had reached when the packet was read.
        /// </summary>
        public uint DataLoggingLatestFitMinute { get; set; }

        /// <summary>
        /// The packet's one-minute packages.
        /// </summary>
        public IEnumerable<FitPacketPackageDto> FitPackages { get; set; }
    }
}
