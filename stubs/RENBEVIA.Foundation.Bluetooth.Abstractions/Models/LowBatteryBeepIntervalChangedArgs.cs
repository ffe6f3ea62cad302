// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Event data of a low battery beep interval change on one side.
    /// </summary>
    public class LowBatteryBeepIntervalChangedArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data.
        /// </summary>
        public LowBatteryBeepIntervalChangedArgs(Side side, BeepInterval beepInterval)
        {
            Side = side;
            BeepInterval = beepInterval;
        }

        /// <summary>
        /// Side that changed.
        /// </summary>
        public Side Side { get; }

        /// <summary>
        /// New value.
        /// </summary>
        public BeepInterval BeepInterval { get; }

        /// <summary>
        /// New value.
        /// </summary>
        public BeepInterval Interval => BeepInterval;
    }
}
