// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Event data of a baby boomer mode change on one side.
    /// </summary>
    public class BabyBoomerStateChangedArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data.
        /// </summary>
        public BabyBoomerStateChangedArgs(Side side, BabyBoomer babyBoomer)
        {
            Side = side;
            BabyBoomer = babyBoomer;
        }

        /// <summary>
        /// Side that changed.
        /// </summary>
        public Side Side { get; }

        /// <summary>
        /// New value.
        /// </summary>
        public BabyBoomer BabyBoomer { get; }
    }
}
