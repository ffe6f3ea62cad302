/*
 * Adds a DigitalAssistant() shortcut on IHearingSystem that returns whatever GetExtension yields
 * for IDigitalAssistantExtension.
 */
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Abstractions;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant
{
    public static class HearingSystemExtension
    {
        public static IDigitalAssistantExtension DigitalAssistant(this IHearingSystem hearingSystem) =>
            hearingSystem.GetExtension<IDigitalAssistantExtension>();
    }
}
