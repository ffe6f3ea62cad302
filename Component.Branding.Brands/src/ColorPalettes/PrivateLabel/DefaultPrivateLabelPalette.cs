using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Models;
using System.Drawing;

namespace Component.Branding.Brands.ColorPalettes.PrivateLabel
{
    /// <summary>
    /// The palette of the unbranded private labels.
    /// </summary>
    public static class DefaultPrivateLabelPalette
    {
        public static IColorPalette ColorPalette { get; } = Create("#36913A");

        /// <summary>
        /// A private-label palette; the labels differ only in their success colour.
        /// </summary>
        internal static IColorPalette Create(string successBase) => new Abstractions.ColorPalette.ColorPalette
        {
            NeutralPalette = new NeutralPalette
            {
                NeutralBlack = (Color)new ThemeColor("#000000"),
                NeutralWhite = (Color)new ThemeColor("#FFFFFF"),
                NeutralBase = (Color)new ThemeColor("#6F6F6E"),
                NeutralDark = (Color)new ThemeColor("#515151"),
                NeutralLight = (Color)new ThemeColor("#A9A9A9"),
                NeutralLighter = (Color)new ThemeColor("#D6D6D6"),
                NeutralLightest = (Color)new ThemeColor("#F1F1F1"),
                OpacityBlackMedium = (Color)new ThemeColor("#80000000")
            },
            BrandPalette = new BrandPalette { PrimaryBase = (Color)new ThemeColor("#595857") },
            StatusPalette = new StatusPalette
            {
                ErrorBase = (Color)new ThemeColor("#AF2D2D"),
                SuccessBase = (Color)new ThemeColor(successBase)
            }
        };
    }
}
