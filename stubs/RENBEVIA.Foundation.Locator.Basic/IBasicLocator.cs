// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Locator.Basic (not served by any registry).
namespace RENBEVIA.Foundation.Locator.Basic
{
    /// <summary>
    /// Resolves services and tells listeners when the locator is initialized.
    /// </summary>
    public interface IBasicLocator
    {
        /// <summary>
        /// Resolves the service.
        /// </summary>
        T Resolve<T>();

        /// <summary>
        /// Creates the service as registered.
        /// </summary>
        T CreateInstance<T>();

        /// <summary>
        /// Adds a listener for the end of the initialization.
        /// </summary>
        void RegisterOnLocatorIsInitialized(Action<IBasicLocator> listener);

        /// <summary>
        /// Removes a listener added with RegisterOnLocatorIsInitialized.
        /// </summary>
        void DeregisterFromLocatorIsInitialized(Action<IBasicLocator> listener);
    }
}
