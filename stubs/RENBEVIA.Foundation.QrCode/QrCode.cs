// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.QrCode (not served by any registry): the SDK's QR-code pairing module, a camera feature.
using RENBEVIA.Foundation.Locator.Basic;

namespace RENBEVIA.Foundation.QrCode
{
    /// <summary>
    /// Entry point of the SDK's module.
    /// </summary>
    public static class QrCode
    {
        /// <summary>
        /// Whether the module was initialized.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Initializes the module with the app's locator; its device features come from the connected hearing system.
        /// </summary>
        public static void Init(IBasicServiceCollection serviceCollection, IBasicLocator locator)
        {
            IsInitialized = true;
        }
    }
}
