// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.HeadsetMode (not served by any registry): the hearing aids' headset mode, a device feature.
using RENBEVIA.Foundation.Locator.Basic;

namespace RENBEVIA.Foundation.Bluetooth.HeadsetMode
{
    /// <summary>
    /// Entry point of the SDK's module.
    /// </summary>
    public static class HeadsetMode
    {
        /// <summary>
        /// Whether the module was initialized.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Initializes the module with the app's locator; its device features come from the connected hearing system.
        /// </summary>
        public static void Init(IBasicLocator locator)
        {
            IsInitialized = true;
        }
    }
}
