// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
namespace DryIoc
{
    /// <summary>
    /// Thrown when the container cannot register or resolve a service.
    /// </summary>
    public class ContainerException : InvalidOperationException
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        public ContainerException(string message)
            : base(message)
        {
        }
    }
}
