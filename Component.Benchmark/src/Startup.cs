using DryIoc;

namespace Component.Benchmark
{
    /// <summary>
    /// Sets up the benchmark component in the app's container.
    /// </summary>
    public static class Startup
    {
        /// <summary>
        /// The container the component's measurements resolve from.
        /// </summary>
        public static IContainer Container { get; private set; }

        /// <summary>
        /// Keeps the app's container for the component.
        /// </summary>
        public static void Configure(IContainer container)
        {
            Container = container;
        }
    }
}
