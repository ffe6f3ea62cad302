// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace RENBEVIA.Foundation.Bluetooth.HeadsetMode.Abstractions
{
    /// <summary>
    /// Accessor of the headset mode feature of a hearing system.
    /// </summary>
    public static class HearingSystemExtension
    {
        /// <summary>
        /// The HeadsetMode feature.
        /// </summary>
        public static IHeadsetModeExtension HeadsetMode(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IHeadsetModeExtension>();
    }
}
