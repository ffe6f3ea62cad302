// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
namespace DryIoc
{
    /// <summary>
    /// One registration: an implementation type, a factory delegate or a ready instance, with its
    /// reuse and the singletons made from it.
    /// </summary>
    internal sealed class Registration
    {
        private readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();

        public Registration(Reuse reuse, Setup setup, Type implementationType, Func<IResolverContext, object> factory)
        {
            Reuse = reuse;
            Setup = setup;
            ImplementationType = implementationType;
            Factory = factory;
        }

        public Reuse Reuse { get; }

        public Setup Setup { get; }

        public Type ImplementationType { get; }

        public Func<IResolverContext, object> Factory { get; }

        /// <summary>
        /// The kept singleton for the closed service type, or a new instance from create.
        /// </summary>
        public object GetOrCreate(Type serviceType, Func<object> create, Action<object> onCreatedSingleton)
        {
            if (Reuse != Reuse.Singleton)
            {
                return create();
            }

            lock (_singletons)
            {
                if (!_singletons.TryGetValue(serviceType, out var instance))
                {
                    instance = create();
                    _singletons[serviceType] = instance;
                    onCreatedSingleton(instance);
                }

                return instance;
            }
        }
    }
}
