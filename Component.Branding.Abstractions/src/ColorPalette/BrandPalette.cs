using System.Drawing;

namespace Component.Branding.Abstractions.ColorPalette
{
    /// <summary>
    /// The brand's own colours.
    /// </summary>
    public class BrandPalette
    {
        public Color PrimaryBase { get; init; }
    }
}
