// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Battery level of one hearing instrument.
    /// </summary>
    public class BatteryLevel
    {
        /// <summary>
        /// Creates the level from a percentage.
        /// </summary>
        public BatteryLevel(int percentage)
        {
            Percentage = percentage;
        }

        /// <summary>
        /// Level in percent.
        /// </summary>
        public int Percentage { get; }
    }
}
