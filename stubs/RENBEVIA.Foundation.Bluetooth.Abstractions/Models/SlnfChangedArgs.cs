// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Event data of a speech in loud noise focus change on one side.
    /// </summary>
    public class SlnfChangedArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data.
        /// </summary>
        public SlnfChangedArgs(Side side, Slnf slnf)
        {
            Side = side;
            Slnf = slnf;
        }

        /// <summary>
        /// Side that changed.
        /// </summary>
        public Side Side { get; }

        /// <summary>
        /// New value.
        /// </summary>
        public Slnf Slnf { get; }
    }
}
