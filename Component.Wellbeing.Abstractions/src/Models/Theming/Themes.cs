namespace Component.Wellbeing.Abstractions.Models.Theming
{
    // Defines the applications color scheme and
    // applications graphics scheme (buttons, sliders, etc.).

    public enum ColorScheme
    {
        /// <summary>
        /// White is the first member and so the default ColorScheme value.
        /// </summary>
        White,
        WhiteLighter,
        Colorful
    }

    public enum GraphicScheme
    {
        /// <summary>
        /// Member order differs from Theme, where Flat precedes Modern; convert by name, not by
        /// numeric value.
        /// </summary>
        Modern,
        Flat
    }

    public class WellbeingTheme
    {
        /// <summary>
        /// Both schemes are fixed at construction and cannot change afterwards.
        /// </summary>
        public WellbeingTheme(ColorScheme colorScheme, GraphicScheme graphicScheme)
        {
            ColorScheme = colorScheme;
            GraphicScheme = graphicScheme;
        }

        /* Defines what application primary and secondary color should be used.*/
        public ColorScheme ColorScheme { get; }

        /*Defines what application graphics type should be used.
         (button, slider, bar graphics for example). */
        public GraphicScheme GraphicScheme { get; }
    }
}
