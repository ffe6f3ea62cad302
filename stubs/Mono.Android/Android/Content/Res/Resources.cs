// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    /// <summary>
    /// The app's resources by id and by package, type and name.
    /// </summary>
    public class Resources
    {
        private readonly Dictionary<string, int> _identifiers = new();
        private readonly Dictionary<int, Drawable> _drawables = new();

        /// <summary>
        /// The display's metrics.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new();

        /// <summary>
        /// Adds a drawable under the given id and name, as the host's packaged resources hold it.
        /// </summary>
        public void AddDrawable(int id, string package, string name, Drawable drawable)
        {
            _identifiers[$"{package}:drawable/{name}"] = id;
            _drawables[id] = drawable;
        }

        /// <summary>
        /// The id of the named resource, or 0 if there is none.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) =>
            _identifiers.GetValueOrDefault($"{defPackage}:{defType}/{name}");

        /// <summary>
        /// The drawable with the given id.
        /// </summary>
        public Drawable GetDrawable(int id) =>
            _drawables.TryGetValue(id, out var drawable) ? drawable : throw new NotFoundException($"Resource ID #0x{id:x}");

        /// <summary>
        /// Thrown when a resource id does not exist.
        /// </summary>
        public class NotFoundException : Exception
        {
            /// <summary>
            /// Creates the exception with the given message.
            /// </summary>
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
