// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Locator.Basic (not served by any registry).
namespace RENBEVIA.Foundation.Locator.Basic
{
    /// <summary>
    /// Holds the app-wide locator.
    /// </summary>
    public static class BasicLocator
    {
        /// <summary>
        /// The locator set by Initialize.
        /// </summary>
        public static IBasicLocator CurrentBasic { get; private set; }

        /// <summary>
        /// Sets the app-wide locator.
        /// </summary>
        public static void Initialize(IBasicLocator locator)
        {
            CurrentBasic = locator;
        }
    }
}
