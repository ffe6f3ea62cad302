// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
using System.Reflection;

namespace DryIoc
{
    /// <summary>
    /// A small working container: the last registration of a service wins on Resolve, ResolveMany
    /// returns all of them, decorators wrap the resolved instance in registration order, open generic
    /// registrations serve their closed types, and IContainer, IEnumerable and Func parameters are
    /// supplied by the container itself.
    /// </summary>
    public class Container : IContainer
    {
        private readonly Dictionary<Type, List<Registration>> _services = new Dictionary<Type, List<Registration>>();
        private readonly Dictionary<Type, List<Registration>> _decorators = new Dictionary<Type, List<Registration>>();
        private readonly List<IDisposable> _createdSingletons = new List<IDisposable>();
        private readonly Container _parent;

        /// <summary>
        /// Creates a container with the default rules.
        /// </summary>
        public Container()
            : this(Rules.Default)
        {
        }

        /// <summary>
        /// Creates a container with rules derived from the default ones.
        /// </summary>
        public Container(Func<Rules, Rules> configure)
            : this(configure(Rules.Default))
        {
        }

        /// <summary>
        /// Creates a container with the given rules.
        /// </summary>
        public Container(Rules rules)
        {
            Rules = rules;
        }

        private Container(Rules rules, Container parent)
            : this(rules)
        {
            _parent = parent;
        }

        /// <inheritdoc />
        public Rules Rules { get; }

        /// <summary>
        /// A container that starts with this one's registrations; what it registers stays its own, and
        /// it disposes only the singletons that its own registrations created.
        /// </summary>
        public IContainer CreateChild()
        {
            var child = new Container(Rules, this);
            lock (_services)
            {
                foreach (var (serviceType, registrations) in _services)
                {
                    child._services[serviceType] = registrations.ToList();
                }

                foreach (var (serviceType, registrations) in _decorators)
                {
                    child._decorators[serviceType] = registrations.ToList();
                }
            }

            return child;
        }

        /// <inheritdoc />
        public void Register(Type serviceType, Type implementationType, Reuse reuse = null, Setup setup = null, IfAlreadyRegistered? ifAlreadyRegistered = null)
        {
            reuse ??= Reuse.Transient;
            if (reuse == Reuse.Transient && Rules.ThrowOnRegisteringDisposableTransient && typeof(IDisposable).IsAssignableFrom(implementationType))
            {
                throw new ContainerException($"Registering the disposable transient {implementationType} is not allowed by the rules.");
            }

            Add(serviceType, new Registration(reuse, setup ?? Setup.Default, implementationType, null), ifAlreadyRegistered);
        }

        /// <inheritdoc />
        public void Register<TService, TImplementation>(Reuse reuse = null, Setup setup = null, IfAlreadyRegistered? ifAlreadyRegistered = null)
            where TImplementation : TService =>
            Register(typeof(TService), typeof(TImplementation), reuse, setup, ifAlreadyRegistered);

        /// <inheritdoc />
        public void Register<TImplementation>(Reuse reuse = null, Setup setup = null, IfAlreadyRegistered? ifAlreadyRegistered = null) =>
            Register(typeof(TImplementation), typeof(TImplementation), reuse, setup, ifAlreadyRegistered);

        /// <inheritdoc />
        public void RegisterInstance<T>(T instance, IfAlreadyRegistered? ifAlreadyRegistered = null) =>
            Add(typeof(T), new Registration(Reuse.Transient, Setup.Default, null, _ => instance), ifAlreadyRegistered);

        /// <inheritdoc />
        public void RegisterDelegate(Type serviceType, Func<IResolverContext, object> factory, Reuse reuse = null, IfAlreadyRegistered? ifAlreadyRegistered = null) =>
            Add(serviceType, new Registration(reuse ?? Reuse.Transient, Setup.Default, null, factory), ifAlreadyRegistered);

        /// <inheritdoc />
        public void Unregister(Type serviceType)
        {
            lock (_services)
            {
                _services.Remove(serviceType);
            }
        }

        /// <inheritdoc />
        public bool IsRegistered(Type serviceType)
        {
            lock (_services)
            {
                return _services.TryGetValue(serviceType, out var registrations) && registrations.Count > 0;
            }
        }

        /// <inheritdoc />
        public bool IsRegistered<T>() => IsRegistered(typeof(T));

        /// <inheritdoc />
        public object Resolve(Type serviceType, object[] args = null) =>
            Resolve(serviceType, args ?? Array.Empty<object>(), true);

        /// <inheritdoc />
        public T Resolve<T>(object[] args = null) => (T)Resolve(typeof(T), args);

        /// <inheritdoc />
        public IEnumerable<T> ResolveMany<T>() => ResolveAll(typeof(T), Array.Empty<object>()).Cast<T>().ToList();

        /// <summary>
        /// The service, or null when it cannot be resolved.
        /// </summary>
        public object GetService(Type serviceType) => Resolve(serviceType, Array.Empty<object>(), false);

        /// <summary>
        /// Disposes the singletons the container created, newest first, and drops every registration.
        /// </summary>
        public void Dispose()
        {
            IDisposable[] created;
            lock (_services)
            {
                created = _createdSingletons.ToArray();
                _createdSingletons.Clear();
                _services.Clear();
                _decorators.Clear();
            }

            foreach (var disposable in created.Reverse())
            {
                disposable.Dispose();
            }
        }

        private void Add(Type serviceType, Registration registration, IfAlreadyRegistered? ifAlreadyRegistered)
        {
            lock (_services)
            {
                var table = registration.Setup.IsDecorator ? _decorators : _services;
                if (!table.TryGetValue(serviceType, out var registrations))
                {
                    registrations = new List<Registration>();
                    table[serviceType] = registrations;
                }

                if (!registration.Setup.IsDecorator && registrations.Count > 0)
                {
                    switch (ifAlreadyRegistered ?? Rules.DefaultIfAlreadyRegistered)
                    {
                        case IfAlreadyRegistered.Throw:
                            throw new ContainerException($"{serviceType} is registered already.");
                        case IfAlreadyRegistered.Keep:
                            return;
                        case IfAlreadyRegistered.Replace:
                            registrations.Clear();
                            break;
                        case IfAlreadyRegistered.AppendNewImplementation when registration.ImplementationType is not null &&
                            registrations.Any(r => r.ImplementationType == registration.ImplementationType):
                            return;
                    }
                }

                registrations.Add(registration);
            }
        }

        private Registration[] FindRegistrations(Dictionary<Type, List<Registration>> table, Type serviceType)
        {
            lock (_services)
            {
                if (table.TryGetValue(serviceType, out var registrations) && registrations.Count > 0)
                {
                    return registrations.ToArray();
                }

                if (serviceType.IsGenericType && table.TryGetValue(serviceType.GetGenericTypeDefinition(), out registrations))
                {
                    return registrations.ToArray();
                }

                return Array.Empty<Registration>();
            }
        }

        private object Resolve(Type serviceType, object[] args, bool throwIfUnresolved)
        {
            var registrations = FindRegistrations(_services, serviceType);
            if (registrations.Length > 0)
            {
                return Create(serviceType, registrations[^1], args);
            }

            if (serviceType == typeof(IContainer) || serviceType == typeof(IResolverContext) || serviceType == typeof(IRegistrator))
            {
                return this;
            }

            if (serviceType.IsGenericType && serviceType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            {
                var itemType = serviceType.GetGenericArguments()[0];
                var items = ResolveAll(itemType, args);
                var array = Array.CreateInstance(itemType, items.Count);
                Array.Copy(items.ToArray(), array, items.Count);
                return array;
            }

            if (serviceType.IsGenericType && serviceType.GetGenericTypeDefinition() == typeof(Func<>))
            {
                return typeof(Container).GetMethod(nameof(CreateFunc), BindingFlags.NonPublic | BindingFlags.Instance)!
                    .MakeGenericMethod(serviceType.GetGenericArguments()[0])
                    .Invoke(this, new object[] { args });
            }

            if (throwIfUnresolved)
            {
                throw new ContainerException($"Unable to resolve {serviceType}: it is not registered.");
            }

            return null;
        }

        private Func<T> CreateFunc<T>(object[] args) => () => (T)Resolve(typeof(T), args);

        private List<object> ResolveAll(Type serviceType, object[] args) =>
            FindRegistrations(_services, serviceType).Select(registration => Create(serviceType, registration, args)).ToList();

        private object Create(Type serviceType, Registration registration, object[] args)
        {
            var instance = registration.GetOrCreate(
                serviceType,
                () => registration.Factory is not null
                    ? registration.Factory(this)
                    : Construct(CloseOver(registration.ImplementationType, serviceType), args, null, null),
                DisposalKeeperOf(registration));

            foreach (var decorator in FindRegistrations(_decorators, serviceType))
            {
                var inner = instance;
                instance = decorator.GetOrCreate(
                    serviceType,
                    () => Construct(CloseOver(decorator.ImplementationType, serviceType), args, serviceType, inner),
                    DisposalKeeperOf(decorator));
            }

            return instance;
        }

        private void KeepForDisposal(object instance)
        {
            if (instance is IDisposable disposable)
            {
                lock (_services)
                {
                    _createdSingletons.Add(disposable);
                }
            }
        }

        private Action<object> DisposalKeeperOf(Registration registration) =>
            _parent is not null && _parent.Owns(registration) ? _parent.DisposalKeeperOf(registration) : KeepForDisposal;

        private bool Owns(Registration registration)
        {
            lock (_services)
            {
                return _services.Values.Concat(_decorators.Values).Any(registrations => registrations.Contains(registration));
            }
        }

        private static Type CloseOver(Type implementationType, Type serviceType) =>
            implementationType.IsGenericTypeDefinition
                ? implementationType.MakeGenericType(serviceType.GetGenericArguments())
                : implementationType;

        private object Construct(Type implementationType, object[] args, Type decoratedType, object decorated)
        {
            bool IsResolvable(ParameterInfo parameter) =>
                parameter.HasDefaultValue || parameter.ParameterType == decoratedType ||
                args.Any(parameter.ParameterType.IsInstanceOfType) || CanResolve(parameter.ParameterType);

            var constructors = implementationType.GetConstructors();
            var constructor = Rules.FactoryMethod is not null
                ? Rules.FactoryMethod(implementationType, IsResolvable)
                : constructors.Length == 1 ? constructors[0] : null;
            if (constructor is null)
            {
                var unresolvable = constructors.SelectMany(candidate => candidate.GetParameters()).Where(parameter => !IsResolvable(parameter)).Select(parameter => parameter.ParameterType.Name);
                throw new ContainerException($"No constructor of {implementationType} can be used: it has {constructors.Length} public constructors; unresolvable: {string.Join(", ", unresolvable)}.");
            }

            var values = constructor.GetParameters().Select(parameter =>
            {
                if (parameter.ParameterType == decoratedType)
                {
                    return decorated;
                }

                var arg = args.FirstOrDefault(parameter.ParameterType.IsInstanceOfType);
                if (arg is not null)
                {
                    return arg;
                }

                return Resolve(parameter.ParameterType, args, !parameter.HasDefaultValue) ?? parameter.DefaultValue;
            }).ToArray();

            return constructor.Invoke(values);
        }

        private bool CanResolve(Type serviceType) =>
            FindRegistrations(_services, serviceType).Length > 0 ||
            serviceType == typeof(IContainer) || serviceType == typeof(IResolverContext) || serviceType == typeof(IRegistrator) ||
            (serviceType.IsGenericType && (serviceType.GetGenericTypeDefinition() == typeof(IEnumerable<>) ||
                                           serviceType.GetGenericTypeDefinition() == typeof(Func<>)));
    }
}
