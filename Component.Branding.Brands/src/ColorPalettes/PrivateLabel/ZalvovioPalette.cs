using Component.Branding.Abstractions.ColorPalette;

namespace Component.Branding.Brands.ColorPalettes.PrivateLabel
{
    /// <summary>
    /// Zalvovio's palette, from its brand colours.
    /// </summary>
    public static class ZalvovioPalette
    {
        public static IColorPalette ColorPalette { get; } = DefaultPrivateLabelPalette.Create("#00B30F");
    }
}
