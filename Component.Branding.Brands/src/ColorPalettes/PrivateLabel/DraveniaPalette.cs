using Component.Branding.Abstractions.ColorPalette;

namespace Component.Branding.Brands.ColorPalettes.PrivateLabel
{
    /// <summary>
    /// Dravenia's palette, from its brand colours.
    /// </summary>
    public static class DraveniaPalette
    {
        public static IColorPalette ColorPalette { get; } = DefaultPrivateLabelPalette.Create("#36913A");
    }
}
