// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Event data of a temporary mode change on one side.
    /// </summary>
    public class TemporaryHearingInstrumentSettingChangedArgs : EventArgs
    {
        /// <summary>
        /// Creates the event data.
        /// </summary>
        public TemporaryHearingInstrumentSettingChangedArgs(Side side, TemporaryHearingInstrumentSetting setting)
        {
            Side = side;
            Setting = setting;
        }

        /// <summary>
        /// Side that changed.
        /// </summary>
        public Side Side { get; }

        /// <summary>
        /// New value.
        /// </summary>
        public TemporaryHearingInstrumentSetting Setting { get; }
    }
}
