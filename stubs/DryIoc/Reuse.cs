// Stand-in for the DryIoc container package (not served by the registry): the members the repo calls.
namespace DryIoc
{
    /// <summary>
    /// How long a resolved instance is kept.
    /// </summary>
    public sealed class Reuse
    {
        /// <summary>
        /// A new instance on every resolution.
        /// </summary>
        public static readonly Reuse Transient = new Reuse();

        /// <summary>
        /// One instance for the container's life.
        /// </summary>
        public static readonly Reuse Singleton = new Reuse();

        private Reuse()
        {
        }
    }
}
