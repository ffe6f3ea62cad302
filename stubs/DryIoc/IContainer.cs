// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
namespace DryIoc
{
    /// <summary>
    /// A container that registers and resolves services.
    /// </summary>
    public interface IContainer : IRegistrator, IResolverContext
    {
        /// <summary>
        /// Rules the container follows.
        /// </summary>
        Rules Rules { get; }

        /// <summary>
        /// A container that starts with this one's registrations and keeps its own apart.
        /// </summary>
        IContainer CreateChild();
    }
}
