// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Locator.Basic (not served by any registry).
namespace RENBEVIA.Foundation.Locator.Basic
{
    /// <summary>
    /// Registers services.
    /// </summary>
    public interface IBasicServiceCollection
    {
        /// <summary>
        /// Registers a transient implementation.
        /// </summary>
        void Register<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService;

        /// <summary>
        /// Registers a single shared implementation.
        /// </summary>
        void RegisterSingleton<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService;
    }
}
