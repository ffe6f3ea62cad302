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

        /// <summary>
        /// Opaque light blue (#ADD8E6).
        /// </summary>
        public static Color LightBlue => Rgb(0xAD, 0xD8, 0xE6);

        /// <summary>
        /// The opaque colour with the given red, green and blue parts (0-255).
        /// </summary>
        public static Color Rgb(int red, int green, int blue) =>
            new(unchecked((int)0xFF000000) | (red & 0xFF) << 16 | (green & 0xFF) << 8 | blue & 0xFF);

        /// <summary>
        /// The alpha part (0-255) of a packed ARGB colour.
        /// </summary>
        public static int GetAlphaComponent(int color) => (color >> 24) & 0xFF;

        /// <summary>
        /// The red part (0-255) of a packed ARGB colour.
        /// </summary>
        public static int GetRedComponent(int color) => (color >> 16) & 0xFF;

        /// <summary>
        /// The green part (0-255) of a packed ARGB colour.
        /// </summary>
        public static int GetGreenComponent(int color) => (color >> 8) & 0xFF;

        /// <summary>
        /// The blue part (0-255) of a packed ARGB colour.
        /// </summary>
        public static int GetBlueComponent(int color) => color & 0xFF;

        /// <summary>
        /// The packed ARGB value.
        /// </summary>
        public static implicit operator int(Color color) => color._argb;
    }
}
