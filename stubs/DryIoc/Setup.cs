// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
namespace DryIoc
{
    /// <summary>
    /// Kind of a registration.
    /// </summary>
    public sealed class Setup
    {
        /// <summary>
        /// A plain service registration.
        /// </summary>
        public static readonly Setup Default = new Setup(false);

        /// <summary>
        /// A decorator: it wraps the instance resolved for its service type.
        /// </summary>
        public static readonly Setup Decorator = new Setup(true);

        private Setup(bool isDecorator)
        {
            IsDecorator = isDecorator;
        }

        /// <summary>
        /// Whether the registration is a decorator.
        /// </summary>
        public bool IsDecorator { get; }
    }
}
