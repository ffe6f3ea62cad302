/*
 * Hands out extensions resolved from a DryIoc container and caches each one under the interface
 * type it was requested by. GetExtension first checks the cache. It then prefers a registered
 * IFakeExtensionFactory<T> over a direct registration of T, and passes the hearing-system entity
 * as a resolution argument in either case. AddExtension and RemoveExtension change the container
 * and evict the cached entry, so the next GetExtension call sees the change. Selecting only flips
 * a flag and raises SelectionStatusChanged, and disposal disposes the container and drops all
 * event subscribers.
 */
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Creation;
using Component.HearingAidSimulation.Abstraction.Entities;
using DryIoc;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

#pragma warning disable CS0067 // Event HighPerformanceStateChange is never used

namespace Component.HearingAidSimulation.HearingSystem
{
    /// <summary>
    /// Fake binaural system with both sides always present. Extensions come from the container
    /// passed in, which this instance then owns; each is kept once resolved, so every caller of
    /// one system shares its instance and its events.
    /// </summary>
    internal class FakeBleHearingSystem : IFakeBleHearingSystem
    {
        private readonly IContainer _container;
        private readonly HearingSystemEntity _hearingSystemEntity;
        /// <summary>
        /// Keyed by the requested interface type, not the concrete type. Entries are added only by
        /// Keep and removed per key by AddExtension and RemoveExtension.
        /// </summary>
        private readonly Dictionary<Type, object> _extensions = new();

        public FakeBleHearingSystem(IContainer container, HearingSystemEntity hearingSystemEntity)
        {
            _container = container;
            _hearingSystemEntity = hearingSystemEntity;
            // Anything later resolved from this container that depends on IFakeBleHearingSystem
            // receives this very instance.
            _container.RegisterInstance<IFakeBleHearingSystem>(this);
            MasterSide = Side.Left;
            Sides = [Side.Left,Side.Right];
        }

        public bool IsSelected
        {
            get;
            private set;
        }

        public Side MasterSide
        {
            get;
        }

        public event EventHandler<HighPerformanceStateChangedArgs>? HighPerformanceStateChange;

        public event EventHandler<SelectionStatus>? SelectionStatusChanged;

        public IEnumerable<Side> Sides
        {
            get;
        }

        public void AddExtension<TInterface, TService>(TService extension) where TInterface : IExtension where TService : TInterface
        {
            // Replace overwrites an earlier registration of TInterface instead of adding a second
            // one. Evicting the cached entry next makes the following GetExtension resolve the new
            // instance rather than return the old one.
            _container.RegisterInstance<TInterface>(extension, ifAlreadyRegistered: IfAlreadyRegistered.Replace);
            _extensions.Remove(typeof(TInterface));
        }


        public void RemoveExtension<T>() where T : IExtension
        {
            this._container.Unregister(typeof(T));
            _extensions.Remove(typeof(T));

        }

        public T GetExtension<T>(params object[] args) where T : IExtension
        {
            if (_extensions.TryGetValue(typeof(T), out var kept))
            {
                return (T)kept;
            }

            try
            {
                // These are handed to the factory and to Resolve as extra arguments, so extension
                // constructors can take the HearingSystemEntity without it being registered in the
                // container.
                var fixedResolutionRoots = new object[] {
                        this._hearingSystemEntity
                    };

                // A factory registration wins over a direct registration of T. If neither exists,
                // control falls through to the NotSupportedException after the try block.
                if (this._container.IsRegistered<IFakeExtensionFactory<T>>())
                {
                    var factory = this._container.Resolve<IFakeExtensionFactory<T>>();

                    return Keep(factory.CreateExtension(this, this._container, fixedResolutionRoots));
                }

                if (this._container.IsRegistered<T>())
                {
                    return Keep(this._container.Resolve<T>(fixedResolutionRoots));
                }
            }
            catch (ContainerException ex)
            {
                // Container errors raised while resolving are rewrapped with the original kept as
                // the inner exception, so callers see the same exception type as for an
                // unregistered extension.
                throw new NotSupportedException($"Extension {typeof(T).FullName} is not available in the fake", ex);
            }

            throw new NotSupportedException($"Extension {typeof(T).FullName} is not available in the fake");
        }

        /// <summary>
        /// T is inferred at the call site as GetExtension's T, so the entry is stored under the
        /// requested interface type.
        /// </summary>
        private T Keep<T>(T extension)
        {
            _extensions[typeof(T)] = extension;
            return extension;
        }

        public HighPerformanceState GetHighPerformanceState(Side side) => HighPerformanceState.AvailablePerformance;

        /// <summary>
        /// True for both Left and Right, since Sides holds both.
        /// </summary>
        public bool HasSide(Side side) => Sides.Contains(side);

        public Task DeselectAsync(CancellationToken cancellationToken = default)
        {
            this.IsSelected = false;
            SelectionStatusChanged?.Invoke(this, SelectionStatus.NotSelected);
            return Task.CompletedTask;
        }

        public Task<bool> SelectAsync(CancellationToken cancellationToken = default)
        {
            this.IsSelected = true;
            this.SelectionStatusChanged?.Invoke(this, SelectionStatus.Selected);
            return Task.FromResult(true);
        }

        public string ToString(Side side) => "[BLE|Fake|Binaural]";

        public void Dispose()
        {
            this.Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The container is disposed whatever the disposing flag says. Setting the events to
            // null afterwards releases every subscriber.
            _container.Dispose();

            this.HighPerformanceStateChange = null;
            this.SelectionStatusChanged = null;
        }
    }
}
