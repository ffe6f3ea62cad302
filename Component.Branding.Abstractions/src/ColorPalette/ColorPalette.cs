namespace Component.Branding.Abstractions.ColorPalette
{
    /// <summary>
    /// A palette made of its three parts.
    /// </summary>
    public class ColorPalette : IColorPalette
    {
        public NeutralPalette NeutralPalette { get; init; } = new();

        public BrandPalette BrandPalette { get; init; } = new();

        public StatusPalette StatusPalette { get; init; } = new();
    }
}
