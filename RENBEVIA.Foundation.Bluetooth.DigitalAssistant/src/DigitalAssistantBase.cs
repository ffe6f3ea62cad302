using RENBEVIA.Foundation.Locator.Basic;

namespace RENBEVIA.Foundation.Bluetooth.DigitalAssistant
{
    /// <summary>
    /// Entry point of the digital assistant's foundation layer.
    /// </summary>
    public static class DigitalAssistantBase
    {
        /// <summary>
        /// Joins the digital assistant's foundation layer to the app's locator. The layer holds no
        /// services to register: a hearing system hands out its <c>IDigitalAssistantExtension</c>
        /// itself (<see cref="HearingSystemExtension.DigitalAssistant"/>), and the simulated hearing
        /// systems take theirs from the simulation's registrations, which stay as they are.
        /// </summary>
        public static void Init(IBasicLocator locator)
        {
        }
    }
}
