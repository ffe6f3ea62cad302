// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
namespace DryIoc
{
    /// <summary>
    /// Rules a container follows when registering and resolving.
    /// </summary>
    public sealed class Rules
    {
        /// <summary>
        /// Appends registrations, refuses disposable transients and needs a single public constructor.
        /// </summary>
        public static readonly Rules Default = new Rules(IfAlreadyRegistered.AppendNotKeyed, true, null);

        private Rules(IfAlreadyRegistered defaultIfAlreadyRegistered, bool throwOnRegisteringDisposableTransient, FactoryMethodSelector factoryMethod)
        {
            DefaultIfAlreadyRegistered = defaultIfAlreadyRegistered;
            ThrowOnRegisteringDisposableTransient = throwOnRegisteringDisposableTransient;
            FactoryMethod = factoryMethod;
        }

        /// <summary>
        /// What a registration without its own setting does when the service is registered already.
        /// </summary>
        public IfAlreadyRegistered DefaultIfAlreadyRegistered { get; }

        /// <summary>
        /// Whether registering a transient that implements IDisposable throws.
        /// </summary>
        public bool ThrowOnRegisteringDisposableTransient { get; }

        /// <summary>
        /// Constructor selection, or null for the single public constructor.
        /// </summary>
        public FactoryMethodSelector FactoryMethod { get; }

        /// <summary>
        /// These rules, accepting disposable transients.
        /// </summary>
        public Rules WithoutThrowOnRegisteringDisposableTransient() =>
            new Rules(DefaultIfAlreadyRegistered, false, FactoryMethod);

        /// <summary>
        /// These rules with another default for repeated registrations.
        /// </summary>
        public Rules WithDefaultIfAlreadyRegistered(IfAlreadyRegistered ifAlreadyRegistered) =>
            new Rules(ifAlreadyRegistered, ThrowOnRegisteringDisposableTransient, FactoryMethod);

        /// <summary>
        /// These rules with another constructor selection.
        /// </summary>
        public Rules With(FactoryMethodSelector factoryMethod) =>
            new Rules(DefaultIfAlreadyRegistered, ThrowOnRegisteringDisposableTransient, factoryMethod);
    }
}
