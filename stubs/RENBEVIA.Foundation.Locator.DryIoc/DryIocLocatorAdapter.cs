// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Locator.DryIoc (not served by any registry).
using DryIoc;
using RENBEVIA.Foundation.Locator.Basic;

namespace RENBEVIA.Foundation.Locator.DryIoc
{
    /// <summary>
    /// Locator and service collection over a DryIoc container.
    /// </summary>
    public class DryIocLocatorAdapter : IBasicLocator, IBasicServiceCollection
    {
        private readonly IContainer _container;
        private readonly List<Action<IBasicLocator>> _onInitializedListeners = new List<Action<IBasicLocator>>();

        /// <summary>
        /// Creates the adapter over the container.
        /// </summary>
        public DryIocLocatorAdapter(IContainer container)
        {
            _container = container;
        }

        /// <inheritdoc />
        public T Resolve<T>() => _container.Resolve<T>();

        /// <inheritdoc />
        public T CreateInstance<T>() => _container.Resolve<T>();

        /// <inheritdoc />
        public void Register<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService =>
            _container.Register<TService, TImplementation>();

        /// <inheritdoc />
        public void RegisterSingleton<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService =>
            _container.Register<TService, TImplementation>(Reuse.Singleton);

        /// <inheritdoc />
        public void RegisterOnLocatorIsInitialized(Action<IBasicLocator> listener) => _onInitializedListeners.Add(listener);

        /// <inheritdoc />
        public void DeregisterFromLocatorIsInitialized(Action<IBasicLocator> listener) => _onInitializedListeners.Remove(listener);

        /// <summary>
        /// A copy of the listeners, so a listener may deregister itself while they are called.
        /// </summary>
        public IEnumerable<Action<IBasicLocator>> GetAllOnInitializedListener() => _onInitializedListeners.ToArray();
    }
}
