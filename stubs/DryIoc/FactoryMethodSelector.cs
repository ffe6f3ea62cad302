// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
using System.Reflection;

namespace DryIoc
{
    /// <summary>
    /// Chooses the constructor of an implementation type; isResolvable tells whether the container
    /// can supply a parameter.
    /// </summary>
    public delegate ConstructorInfo FactoryMethodSelector(Type implementationType, Func<ParameterInfo, bool> isResolvable);
}
