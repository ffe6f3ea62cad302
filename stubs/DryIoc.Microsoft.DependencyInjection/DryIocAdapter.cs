// Stand-in for the DryIoc.Microsoft.DependencyInjection package (not served by the registry): the members the repo calls.
using Microsoft.Extensions.DependencyInjection;

namespace DryIoc.Microsoft.DependencyInjection
{
    /// <summary>
    /// Joins the container to Microsoft.Extensions.DependencyInjection.
    /// </summary>
    public static class DryIocAdapter
    {
        /// <summary>
        /// Serves the container itself as IServiceProvider.
        /// </summary>
        public static IContainer WithDependencyInjectionAdapter(this IContainer container)
        {
            container.RegisterInstance<IServiceProvider>(container);
            container.RegisterInstance<IServiceScopeFactory>(new DryIocServiceScopeFactory(container));
            return container;
        }

        /// <summary>
        /// Copies the service descriptors into the container. Singletons and scoped services are kept
        /// for the container's life; every descriptor is appended, so the last one wins on Resolve
        /// and all are resolved as IEnumerable.
        /// </summary>
        public static void Populate(this IContainer container, IServiceCollection services)
        {
            foreach (var descriptor in services)
            {
                var reuse = descriptor.Lifetime == ServiceLifetime.Transient ? Reuse.Transient : Reuse.Singleton;
                if (descriptor.ImplementationInstance is not null)
                {
                    var instance = descriptor.ImplementationInstance;
                    container.RegisterDelegate(descriptor.ServiceType, _ => instance, Reuse.Transient, IfAlreadyRegistered.AppendNotKeyed);
                }
                else if (descriptor.ImplementationFactory is not null)
                {
                    var factory = descriptor.ImplementationFactory;
                    container.RegisterDelegate(descriptor.ServiceType, resolver => factory(resolver), reuse, IfAlreadyRegistered.AppendNotKeyed);
                }
                else
                {
                    container.Register(descriptor.ServiceType, descriptor.ImplementationType, reuse, ifAlreadyRegistered: IfAlreadyRegistered.AppendNotKeyed);
                }
            }
        }
    }
}
