// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions (not served by any registry).
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions
{
    /// <summary>
    /// Accessor of the wellbeing feature of a hearing system.
    /// </summary>
    public static class HearingSystemExtension
    {
        /// <summary>
        /// The Wellbeing feature.
        /// </summary>
        public static IWellbeingExtension Wellbeing(this IHearingSystem hearingSystem) => hearingSystem.GetExtension<IWellbeingExtension>();
    }
}
