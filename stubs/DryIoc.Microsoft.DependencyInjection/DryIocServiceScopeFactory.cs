// Stand-in for the DryIoc.Microsoft.DependencyInjection package's scope factory: scopes of the container, whose scoped services are its singletons.
using Microsoft.Extensions.DependencyInjection;

namespace DryIoc.Microsoft.DependencyInjection
{
    /// <summary>
    /// Creates scopes that resolve from the container.
    /// </summary>
    public sealed class DryIocServiceScopeFactory : IServiceScopeFactory
    {
        private readonly IContainer _container;

        /// <summary>
        /// Scopes of the container.
        /// </summary>
        public DryIocServiceScopeFactory(IContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// A scope resolving from the container; disposing it leaves the container's services alive.
        /// </summary>
        public IServiceScope CreateScope() => new ContainerScope(_container);

        private sealed class ContainerScope(IServiceProvider serviceProvider) : IServiceScope
        {
            public IServiceProvider ServiceProvider { get; } = serviceProvider;

            public void Dispose()
            {
            }
        }
    }
}
