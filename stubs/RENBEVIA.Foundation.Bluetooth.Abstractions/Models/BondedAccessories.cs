// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Streaming accessories bonded to the hearing instruments.
    /// </summary>
    public class BondedAccessories
    {
        /// <summary>
        /// Whether a phone clip is available.
        /// </summary>
        public bool PhoneClipAvailable { get; set; }

        /// <summary>
        /// Number of TV boxes.
        /// </summary>
        public int NumberOfTvBoxes { get; set; }
    }
}
