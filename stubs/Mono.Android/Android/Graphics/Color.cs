// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Graphics
{
    /// <summary>
    /// An ARGB colour.
    /// </summary>
    public readonly struct Color
    {
        private readonly int _argb;

        /// <summary>
        /// Creates the colour from its packed ARGB value.
        /// </summary>
        public Color(int argb)
        {
            _argb = argb;
        }

        /// <summary>
        /// The colour with alpha 0.
        /// </summary>
        public static Color Transparent => new(0);
    }
}
