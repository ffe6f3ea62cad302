// Stand-in for the hearing-aid SDK's Apps.Component.DataCollection (not served by any registry): the maker's data-collection module of the apps.
using RENBEVIA.Foundation.Locator.Basic;

namespace Apps.Component.DataCollection
{
    /// <summary>
    /// Entry point of the SDK's module.
    /// </summary>
    public static class DataCollectionBase
    {
        /// <summary>
        /// Whether the module was initialized.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Initializes the module with the app's locator; its device features come from the connected hearing system.
        /// </summary>
        public static void Init(IBasicServiceCollection serviceCollection)
        {
            IsInitialized = true;
        }
    }
}
