// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
namespace DryIoc
{
    /// <summary>
    /// Resolves services. Arguments given to a resolution are used, by type, for any constructor
    /// parameter of the resolved graph before the container's registrations.
    /// </summary>
    public interface IResolverContext : IServiceProvider, IDisposable
    {
        /// <summary>
        /// Resolves the service; throws ContainerException when it cannot.
        /// </summary>
        object Resolve(Type serviceType, object[] args = null);

        /// <summary>
        /// Resolves the service; throws ContainerException when it cannot.
        /// </summary>
        T Resolve<T>(object[] args = null);

        /// <summary>
        /// Resolves every registration of the service, in registration order.
        /// </summary>
        IEnumerable<T> ResolveMany<T>();
    }
}
