// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
namespace DryIoc
{
    /// <summary>
    /// Registers services.
    /// </summary>
    public interface IRegistrator
    {
        /// <summary>
        /// Registers an implementation type for a service type.
        /// </summary>
        void Register(Type serviceType, Type implementationType, Reuse reuse = null, Setup setup = null, IfAlreadyRegistered? ifAlreadyRegistered = null);

        /// <summary>
        /// Registers an implementation type for a service type.
        /// </summary>
        void Register<TService, TImplementation>(Reuse reuse = null, Setup setup = null, IfAlreadyRegistered? ifAlreadyRegistered = null)
            where TImplementation : TService;

        /// <summary>
        /// Registers an implementation type as its own service.
        /// </summary>
        void Register<TImplementation>(Reuse reuse = null, Setup setup = null, IfAlreadyRegistered? ifAlreadyRegistered = null);

        /// <summary>
        /// Registers a ready instance.
        /// </summary>
        void RegisterInstance<T>(T instance, IfAlreadyRegistered? ifAlreadyRegistered = null);

        /// <summary>
        /// Registers a factory delegate for a service type.
        /// </summary>
        void RegisterDelegate(Type serviceType, Func<IResolverContext, object> factory, Reuse reuse = null, IfAlreadyRegistered? ifAlreadyRegistered = null);

        /// <summary>
        /// Removes every registration of the service type.
        /// </summary>
        void Unregister(Type serviceType);

        /// <summary>
        /// Whether the service type is registered.
        /// </summary>
        bool IsRegistered(Type serviceType);

        /// <summary>
        /// Whether the service type is registered.
        /// </summary>
        bool IsRegistered<T>();
    }
}
