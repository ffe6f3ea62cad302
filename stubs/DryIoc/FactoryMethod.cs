// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
namespace DryIoc
{
    /// <summary>
    /// Constructor selection rules.
    /// </summary>
    public static class FactoryMethod
    {
        /// <summary>
        /// The public constructor with the most parameters that can all be supplied.
        /// </summary>
        public static readonly FactoryMethodSelector ConstructorWithResolvableArguments = (implementationType, isResolvable) =>
            implementationType.GetConstructors()
                .OrderByDescending(constructor => constructor.GetParameters().Length)
                .FirstOrDefault(constructor => constructor.GetParameters().All(isResolvable));
    }
}
